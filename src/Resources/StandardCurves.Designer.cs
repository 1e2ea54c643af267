namespace Brimerel.MIP.UI.SettingsModule.Resources
{
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class StandardCurves
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal StandardCurves()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Brimerel.MIP.UI.SettingsModule.Resources.StandardCurves", typeof(StandardCurves).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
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

        public static string CantDeleteCurve
        {
            get { return ResourceManager.GetString("CantDeleteCurve", resourceCulture); }
        }

        public static string CantDeleteCurveTitle
        {
            get { return ResourceManager.GetString("CantDeleteCurveTitle", resourceCulture); }
        }

        public static string ConcentrationColumnText
        {
            get { return ResourceManager.GetString("ConcentrationColumnText", resourceCulture); }
        }

        public static string CreationTimeColumnText
        {
            get { return ResourceManager.GetString("CreationTimeColumnText", resourceCulture); }
        }

        public static string DeleteCurveToolTip
        {
            get { return ResourceManager.GetString("DeleteCurveToolTip", resourceCulture); }
        }

        public static string DescriptionLabel
        {
            get { return ResourceManager.GetString("DescriptionLabel", resourceCulture); }
        }

        public static string InstrumentTypeColumnText
        {
            get { return ResourceManager.GetString("InstrumentTypeColumnText", resourceCulture); }
        }

        public static string MeasTechAbsorbance
        {
            get { return ResourceManager.GetString("MeasTechAbsorbance", resourceCulture); }
        }

        public static string MeasTechAlpha
        {
            get { return ResourceManager.GetString("MeasTechAlpha", resourceCulture); }
        }

        public static string MeasTechFluorescence
        {
            get { return ResourceManager.GetString("MeasTechFluorescence", resourceCulture); }
        }

        public static string MeasTechFluorescenceIntensity
        {
            get { return ResourceManager.GetString("MeasTechFluorescenceIntensity", resourceCulture); }
        }

        public static string MeasTechFluorescencePolarization
        {
            get { return ResourceManager.GetString("MeasTechFluorescencePolarization", resourceCulture); }
        }

        public static string MeasTechLuminescence
        {
            get { return ResourceManager.GetString("MeasTechLuminescence", resourceCulture); }
        }

        public static string MeasTechNone
        {
            get { return ResourceManager.GetString("MeasTechNone", resourceCulture); }
        }

        public static string MeasTechTimeResolvedFluorescencePolarization
        {
            get { return ResourceManager.GetString("MeasTechTimeResolvedFluorescencePolarization", resourceCulture); }
        }

        public static string MeasurementTechnologyColumnText
        {
            get { return ResourceManager.GetString("MeasurementTechnologyColumnText", resourceCulture); }
        }

        public static string NameColumnText
        {
            get { return ResourceManager.GetString("NameColumnText", resourceCulture); }
        }

        public static string StandardCurveDeleteCaption
        {
            get { return ResourceManager.GetString("StandardCurveDeleteCaption", resourceCulture); }
        }

        public static string StandardCurveDeleteConfirmationText
        {
            get { return ResourceManager.GetString("StandardCurveDeleteConfirmationText", resourceCulture); }
        }

        public static string StandardCurvesHeader
        {
            get { return ResourceManager.GetString("StandardCurvesHeader", resourceCulture); }
        }

        public static string StandardsLabel
        {
            get { return ResourceManager.GetString("StandardsLabel", resourceCulture); }
        }

        public static string UnitColumnText
        {
            get { return ResourceManager.GetString("UnitColumnText", resourceCulture); }
        }

        public static string ValueColumnText
        {
            get { return ResourceManager.GetString("ValueColumnText", resourceCulture); }
        }
    }
}
