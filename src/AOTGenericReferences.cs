using System.Collections.Generic;

/// <summary>
/// HybridCLR 生成：热更代码用到泛型、需要补充元数据的 AOT 程序集（GameInitialize.WaitForLoadAOT 逐个加载 Assets/Src/Dll/AOT/xxx.dll.bytes）。
/// 这里的游戏代码和插件都编进同一个由 JIT 编译的程序集，没有 AOT 与热更之分，不需要补充元数据，所以列表为空
/// </summary>
public class AOTGenericReferences
{
    public static readonly IReadOnlyList<string> PatchedAOTAssemblyList = new List<string>();
}
