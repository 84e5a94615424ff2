/// <summary>
/// Declares a window type that adds no members to WindowManagerBase.
/// </summary>
public class HeiDongGaiLvWindow : WindowManagerBase { }
