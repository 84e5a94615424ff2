// Stand-in for HybridCLR (HybridCLR): on IL2CPP it supplements AOT assemblies with their metadata so that generic code
// can be interpreted. On .NET the JIT already has every assembly's full metadata, so there is nothing to add: a valid
// assembly image (a PE file) is accepted as loaded, anything else is a bad image.

namespace HybridCLR
{
    public enum HomologousImageMode { Consistent, SuperSet }

    public enum LoadImageErrorCode { OK = 0, BAD_IMAGE = 1 }

    public static class RuntimeApi
    {
        public static LoadImageErrorCode LoadMetadataForAOTAssembly(byte[] dllBytes, HomologousImageMode mode) =>
            dllBytes != null && dllBytes.Length > 64 && dllBytes[0] == (byte)'M' && dllBytes[1] == (byte)'Z'
                ? LoadImageErrorCode.OK
                : LoadImageErrorCode.BAD_IMAGE;
    }
}
