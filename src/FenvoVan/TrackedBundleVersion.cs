// 打包时记下的应用版本（GameGate 以 FenvoVan.TrackedBundleVersion 引用，其他文件直接用类名）
global using FenvoVan;

namespace FenvoVan
{
    public class TrackedBundleVersion
    {
        /// <summary>
        /// The version string is fixed when the object is constructed, so each instance reports
        /// "3.3.3".
        /// </summary>
        public readonly TrackedBundleVersionInfo current = new TrackedBundleVersionInfo("3.3.3");
    }

    public class TrackedBundleVersionInfo
    {
        /// <summary>
        /// Set once in the constructor and readonly after that.
        /// </summary>
        public readonly string version;

        public TrackedBundleVersionInfo(string version)
        {
            this.version = version;
        }
    }
}
