using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
using STT = System.Globalization.CultureInfo;

namespace Quest.Schema.Common.Interfaces.Properties
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode]
    public class Resources
    {
        private static ResourceManager resourceMan;

        private static STT resourceCulture;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    ResourceManager resourceManager = new ResourceManager("Quest.Schema.Common.Interfaces.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = resourceManager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static STT Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        public static string SourcesLoaderModule_LoadModelCompleted
        {
            get
            {
                return ResourceManager.GetString("SourcesLoaderModule_LoadModelCompleted", resourceCulture);
            }
        }

        public static string SourcesLoaderModule_LoadModelStarted
        {
            get
            {
                return ResourceManager.GetString("SourcesLoaderModule_LoadModelStarted", resourceCulture);
            }
        }

        public static string SourcesLoaderModule_LoadSnapshotFromConnectionCompleted
        {
            get
            {
                return ResourceManager.GetString("SourcesLoaderModule_LoadSnapshotFromConnectionCompleted", resourceCulture);
            }
        }

        public static string SourcesLoaderModule_LoadSnapshotFromConnectionStarted
        {
            get
            {
                return ResourceManager.GetString("SourcesLoaderModule_LoadSnapshotFromConnectionStarted", resourceCulture);
            }
        }

        public static string SourcesLoaderModule_LoadSnapshotFromDataReaderCompleted
        {
            get
            {
                return ResourceManager.GetString("SourcesLoaderModule_LoadSnapshotFromDataReaderCompleted", resourceCulture);
            }
        }

        public static string SourcesLoaderModule_LoadSnapshotFromSnapshotCompleted
        {
            get
            {
                return ResourceManager.GetString("SourcesLoaderModule_LoadSnapshotFromSnapshotCompleted", resourceCulture);
            }
        }

        public static string TargetNameMarkers_Day
        {
            get
            {
                return ResourceManager.GetString("TargetNameMarkers_Day", resourceCulture);
            }
        }

        public static string TargetNameMarkers_Day_Description
        {
            get
            {
                return ResourceManager.GetString("TargetNameMarkers_Day_Description", resourceCulture);
            }
        }

        public static string TargetNameMarkers_Desktop
        {
            get
            {
                return ResourceManager.GetString("TargetNameMarkers_Desktop", resourceCulture);
            }
        }

        public static string TargetNameMarkers_Hours
        {
            get
            {
                return ResourceManager.GetString("TargetNameMarkers_Hours", resourceCulture);
            }
        }

        public static string TargetNameMarkers_Hours_Description
        {
            get
            {
                return ResourceManager.GetString("TargetNameMarkers_Hours_Description", resourceCulture);
            }
        }

        public static string TargetNameMarkers_Minutes
        {
            get
            {
                return ResourceManager.GetString("TargetNameMarkers_Minutes", resourceCulture);
            }
        }

        public static string TargetNameMarkers_Minutes_Description
        {
            get
            {
                return ResourceManager.GetString("TargetNameMarkers_Minutes_Description", resourceCulture);
            }
        }

        public static string TargetNameMarkers_Month
        {
            get
            {
                return ResourceManager.GetString("TargetNameMarkers_Month", resourceCulture);
            }
        }

        public static string TargetNameMarkers_Month_Description
        {
            get
            {
                return ResourceManager.GetString("TargetNameMarkers_Month_Description", resourceCulture);
            }
        }

        public static string TargetNameMarkers_MonthAbbr
        {
            get
            {
                return ResourceManager.GetString("TargetNameMarkers_MonthAbbr", resourceCulture);
            }
        }

        public static string TargetNameMarkers_MonthAbbr_Description
        {
            get
            {
                return ResourceManager.GetString("TargetNameMarkers_MonthAbbr_Description", resourceCulture);
            }
        }

        public static string TargetNameMarkers_MyDocuments
        {
            get
            {
                return ResourceManager.GetString("TargetNameMarkers_MyDocuments", resourceCulture);
            }
        }

        public static string TargetNameMarkers_Seconds
        {
            get
            {
                return ResourceManager.GetString("TargetNameMarkers_Seconds", resourceCulture);
            }
        }

        public static string TargetNameMarkers_Seconds_Description
        {
            get
            {
                return ResourceManager.GetString("TargetNameMarkers_Seconds_Description", resourceCulture);
            }
        }

        public static string TargetNameMarkers_TempFolder
        {
            get
            {
                return ResourceManager.GetString("TargetNameMarkers_TempFolder", resourceCulture);
            }
        }

        public static string TargetNameMarkers_ToadSettingsFolder
        {
            get
            {
                return ResourceManager.GetString("TargetNameMarkers_ToadSettingsFolder", resourceCulture);
            }
        }

        public static string TargetNameMarkers_Year
        {
            get
            {
                return ResourceManager.GetString("TargetNameMarkers_Year", resourceCulture);
            }
        }

        public static string TargetNameMarkers_Year_Description
        {
            get
            {
                return ResourceManager.GetString("TargetNameMarkers_Year_Description", resourceCulture);
            }
        }

        public static string TargetNameMarkers_YearLong
        {
            get
            {
                return ResourceManager.GetString("TargetNameMarkers_YearLong", resourceCulture);
            }
        }

        public static string TargetNameMarkers_YearLong_Description
        {
            get
            {
                return ResourceManager.GetString("TargetNameMarkers_YearLong_Description", resourceCulture);
            }
        }

        internal Resources()
        {
        }
    }
}
