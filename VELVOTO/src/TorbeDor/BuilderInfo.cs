using UnityEngine;

namespace TorbeDor
{
    /// <summary>
    /// What the builder writes into the ApplicationData asset under Resources.
    /// </summary>
    public class ApplicationData : ScriptableObject
    {
        public string BundleVersion;
    }

    /// <summary>
    /// Read access to the built game's data; the asset is loaded on first use.
    /// </summary>
    public static class BuilderInfo
    {
        private static ApplicationData _applicationData;

        public static ApplicationData ApplicationData
        {
            get
            {
                if (_applicationData == null)
                    _applicationData = Resources.Load<ApplicationData>(BuilderCommon.BUILDER_DATA_FILE_NAME);
                return _applicationData;
            }
        }
    }
}
