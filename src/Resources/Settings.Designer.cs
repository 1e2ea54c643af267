namespace Brimerel.MIP.UI.SettingsModule.Resources
{
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Settings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Settings()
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Brimerel.MIP.UI.SettingsModule.Resources.Settings", typeof(Settings).Assembly);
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

        public static string AlphaScreenDataLabel
        {
            get { return ResourceManager.GetString("AlphaScreenDataLabel", resourceCulture); }
        }

        public static string AuditRecordsGetFailedCaption
        {
            get { return ResourceManager.GetString("AuditRecordsGetFailedCaption", resourceCulture); }
        }

        public static string AuditRecordsGetFailedMessage
        {
            get { return ResourceManager.GetString("AuditRecordsGetFailedMessage", resourceCulture); }
        }

        public static string BooleanToYesNoStringConverterNo
        {
            get { return ResourceManager.GetString("BooleanToYesNoStringConverterNo", resourceCulture); }
        }

        public static string BooleanToYesNoStringConverterYes
        {
            get { return ResourceManager.GetString("BooleanToYesNoStringConverterYes", resourceCulture); }
        }

        public static string CalculatedDataLabel
        {
            get { return ResourceManager.GetString("CalculatedDataLabel", resourceCulture); }
        }

        public static string CheckPlateCheckContent
        {
            get { return ResourceManager.GetString("CheckPlateCheckContent", resourceCulture); }
        }

        public static string CommunicationLogCheckContent
        {
            get { return ResourceManager.GetString("CommunicationLogCheckContent", resourceCulture); }
        }

        public static string EmailSenderAddressDescription
        {
            get { return ResourceManager.GetString("EmailSenderAddressDescription", resourceCulture); }
        }

        public static string EmailServerNameDescription
        {
            get { return ResourceManager.GetString("EmailServerNameDescription", resourceCulture); }
        }

        public static string EmailServerTestConnectionButtonCaption
        {
            get { return ResourceManager.GetString("EmailServerTestConnectionButtonCaption", resourceCulture); }
        }

        public static string EmailServerTestFailed
        {
            get { return ResourceManager.GetString("EmailServerTestFailed", resourceCulture); }
        }

        public static string EmailServerTestHeader
        {
            get { return ResourceManager.GetString("EmailServerTestHeader", resourceCulture); }
        }

        public static string EmailServerTestSucceeded
        {
            get { return ResourceManager.GetString("EmailServerTestSucceeded", resourceCulture); }
        }

        public static string FluorometricDataLabel
        {
            get { return ResourceManager.GetString("FluorometricDataLabel", resourceCulture); }
        }

        public static string LaboratoryAddressLabel
        {
            get { return ResourceManager.GetString("LaboratoryAddressLabel", resourceCulture); }
        }

        public static string LaboratoryEmailLabel
        {
            get { return ResourceManager.GetString("LaboratoryEmailLabel", resourceCulture); }
        }

        public static string LaboratoryInformation
        {
            get { return ResourceManager.GetString("LaboratoryInformation", resourceCulture); }
        }

        public static string LaboratoryNameLabel
        {
            get { return ResourceManager.GetString("LaboratoryNameLabel", resourceCulture); }
        }

        public static string LaboratoryPhoneNumberLabel
        {
            get { return ResourceManager.GetString("LaboratoryPhoneNumberLabel", resourceCulture); }
        }

        public static string LanguageCH
        {
            get { return ResourceManager.GetString("LanguageCH", resourceCulture); }
        }

        public static string LanguageEN
        {
            get { return ResourceManager.GetString("LanguageEN", resourceCulture); }
        }

        public static string LanguageES
        {
            get { return ResourceManager.GetString("LanguageES", resourceCulture); }
        }

        public static string LanguageFI
        {
            get { return ResourceManager.GetString("LanguageFI", resourceCulture); }
        }

        public static string LanguageFR
        {
            get { return ResourceManager.GetString("LanguageFR", resourceCulture); }
        }

        public static string LanguageGE
        {
            get { return ResourceManager.GetString("LanguageGE", resourceCulture); }
        }

        public static string LanguageIT
        {
            get { return ResourceManager.GetString("LanguageIT", resourceCulture); }
        }

        public static string LanguageJP
        {
            get { return ResourceManager.GetString("LanguageJP", resourceCulture); }
        }

        public static string LanguagePT
        {
            get { return ResourceManager.GetString("LanguagePT", resourceCulture); }
        }

        public static string LanguageRU
        {
            get { return ResourceManager.GetString("LanguageRU", resourceCulture); }
        }

        public static string LanguageSelectorDescription
        {
            get { return ResourceManager.GetString("LanguageSelectorDescription", resourceCulture); }
        }

        public static string LayoutColorThemeSelectorDescription
        {
            get { return ResourceManager.GetString("LayoutColorThemeSelectorDescription", resourceCulture); }
        }

        public static string LeavePlateInCheckContent
        {
            get { return ResourceManager.GetString("LeavePlateInCheckContent", resourceCulture); }
        }

        public static string LuminometricDataLabel
        {
            get { return ResourceManager.GetString("LuminometricDataLabel", resourceCulture); }
        }

        public static string ModuleTitle
        {
            get { return ResourceManager.GetString("ModuleTitle", resourceCulture); }
        }

        public static string NumberFormats
        {
            get { return ResourceManager.GetString("NumberFormats", resourceCulture); }
        }

        public static string NumberFormatsDecimals
        {
            get { return ResourceManager.GetString("NumberFormatsDecimals", resourceCulture); }
        }

        public static string NumberFormatsSignificantDigits
        {
            get { return ResourceManager.GetString("NumberFormatsSignificantDigits", resourceCulture); }
        }

        public static string OpticalResponseCompensationCheckContent
        {
            get { return ResourceManager.GetString("OpticalResponseCompensationCheckContent", resourceCulture); }
        }

        public static string PhotometricDataLabel
        {
            get { return ResourceManager.GetString("PhotometricDataLabel", resourceCulture); }
        }

        public static string PlateAdaptersViewAdapterGridNameHeader
        {
            get { return ResourceManager.GetString("PlateAdaptersViewAdapterGridNameHeader", resourceCulture); }
        }

        public static string PlateAdaptersViewAdapterGridNumberHeader
        {
            get { return ResourceManager.GetString("PlateAdaptersViewAdapterGridNumberHeader", resourceCulture); }
        }

        public static string PlateAdaptersViewAdapterGridSupportsDispensingHeader
        {
            get { return ResourceManager.GetString("PlateAdaptersViewAdapterGridSupportsDispensingHeader", resourceCulture); }
        }

        public static string PlateAdaptersViewAdapterGridZHeightHeader
        {
            get { return ResourceManager.GetString("PlateAdaptersViewAdapterGridZHeightHeader", resourceCulture); }
        }

        public static string PlateAdaptersViewAssociatedPlateTemplatesTitle
        {
            get { return ResourceManager.GetString("PlateAdaptersViewAssociatedPlateTemplatesTitle", resourceCulture); }
        }

        public static string PlateAdaptersViewChangeAssociationsButtonContent
        {
            get { return ResourceManager.GetString("PlateAdaptersViewChangeAssociationsButtonContent", resourceCulture); }
        }

        public static string PlateAdaptersViewChangeAssociationsButtonTooltip
        {
            get { return ResourceManager.GetString("PlateAdaptersViewChangeAssociationsButtonTooltip", resourceCulture); }
        }

        public static string PlateAdaptersViewDeleteButtonTooltip
        {
            get { return ResourceManager.GetString("PlateAdaptersViewDeleteButtonTooltip", resourceCulture); }
        }

        public static string PlateAdaptersViewPlateAdaptersTitle
        {
            get { return ResourceManager.GetString("PlateAdaptersViewPlateAdaptersTitle", resourceCulture); }
        }

        public static string PlateTemplatesViewAddButtonContent
        {
            get { return ResourceManager.GetString("PlateTemplatesViewAddButtonContent", resourceCulture); }
        }

        public static string PlateTemplatesViewAddButtonTooltip
        {
            get { return ResourceManager.GetString("PlateTemplatesViewAddButtonTooltip", resourceCulture); }
        }

        public static string PlateTemplatesViewDefaultTemplateTitle
        {
            get { return ResourceManager.GetString("PlateTemplatesViewDefaultTemplateTitle", resourceCulture); }
        }

        public static string PlateTemplatesViewDeleteButtonContent
        {
            get { return ResourceManager.GetString("PlateTemplatesViewDeleteButtonContent", resourceCulture); }
        }

        public static string PlateTemplatesViewDeleteButtonTooltip
        {
            get { return ResourceManager.GetString("PlateTemplatesViewDeleteButtonTooltip", resourceCulture); }
        }

        public static string PlateTemplatesViewEditButtonContent
        {
            get { return ResourceManager.GetString("PlateTemplatesViewEditButtonContent", resourceCulture); }
        }

        public static string PlateTemplatesViewEditButtonTooltip
        {
            get { return ResourceManager.GetString("PlateTemplatesViewEditButtonTooltip", resourceCulture); }
        }

        public static string PlateTemplatesViewPlateTemplatesTitle
        {
            get { return ResourceManager.GetString("PlateTemplatesViewPlateTemplatesTitle", resourceCulture); }
        }

        public static string PlateTemplatesViewSetDefaultButtonContent
        {
            get { return ResourceManager.GetString("PlateTemplatesViewSetDefaultButtonContent", resourceCulture); }
        }

        public static string PlateTemplatesViewSetDefaultButtonTooltip
        {
            get { return ResourceManager.GetString("PlateTemplatesViewSetDefaultButtonTooltip", resourceCulture); }
        }

        public static string PlateTemplatesViewTemplateGridNameColumnHeader
        {
            get { return ResourceManager.GetString("PlateTemplatesViewTemplateGridNameColumnHeader", resourceCulture); }
        }

        public static string PlateTemplatesViewTemplateGridReadOnlyColumnHeader
        {
            get { return ResourceManager.GetString("PlateTemplatesViewTemplateGridReadOnlyColumnHeader", resourceCulture); }
        }

        public static string PlateTemplatesViewTemplateGridWellsColumnHeader
        {
            get { return ResourceManager.GetString("PlateTemplatesViewTemplateGridWellsColumnHeader", resourceCulture); }
        }

        public static string RestartRequired
        {
            get { return ResourceManager.GetString("RestartRequired", resourceCulture); }
        }

        public static string SecurityAuditTrailViewSessionDetails
        {
            get { return ResourceManager.GetString("SecurityAuditTrailViewSessionDetails", resourceCulture); }
        }

        public static string SecurityAuditTrailViewSessionSignatureDetails
        {
            get { return ResourceManager.GetString("SecurityAuditTrailViewSessionSignatureDetails", resourceCulture); }
        }

        public static string SecurityAuditTrailViewSessionSignatureWithBehalfDetails
        {
            get { return ResourceManager.GetString("SecurityAuditTrailViewSessionSignatureWithBehalfDetails", resourceCulture); }
        }

        public static string SecurityAuditViewAuditType_Login
        {
            get { return ResourceManager.GetString("SecurityAuditViewAuditType_Login", resourceCulture); }
        }

        public static string SecurityAuditViewAuditType_Session
        {
            get { return ResourceManager.GetString("SecurityAuditViewAuditType_Session", resourceCulture); }
        }

        public static string SecurityAuditViewAuditType_Settings
        {
            get { return ResourceManager.GetString("SecurityAuditViewAuditType_Settings", resourceCulture); }
        }

        public static string SecurityAuditViewAuditType_Signatures
        {
            get { return ResourceManager.GetString("SecurityAuditViewAuditType_Signatures", resourceCulture); }
        }

        public static string SecurityAuditViewDateAfterFilterLabel
        {
            get { return ResourceManager.GetString("SecurityAuditViewDateAfterFilterLabel", resourceCulture); }
        }

        public static string SecurityAuditViewDateBeforeFilterLabel
        {
            get { return ResourceManager.GetString("SecurityAuditViewDateBeforeFilterLabel", resourceCulture); }
        }

        public static string SecurityAuditViewDateFilterLabel
        {
            get { return ResourceManager.GetString("SecurityAuditViewDateFilterLabel", resourceCulture); }
        }

        public static string SecurityAuditViewResultAddedItems
        {
            get { return ResourceManager.GetString("SecurityAuditViewResultAddedItems", resourceCulture); }
        }

        public static string SecurityAuditViewResultChangedItems
        {
            get { return ResourceManager.GetString("SecurityAuditViewResultChangedItems", resourceCulture); }
        }

        public static string SecurityAuditViewResultContentColumn
        {
            get { return ResourceManager.GetString("SecurityAuditViewResultContentColumn", resourceCulture); }
        }

        public static string SecurityAuditViewResultDateColumn
        {
            get { return ResourceManager.GetString("SecurityAuditViewResultDateColumn", resourceCulture); }
        }

        public static string SecurityAuditViewResultDeletedItems
        {
            get { return ResourceManager.GetString("SecurityAuditViewResultDeletedItems", resourceCulture); }
        }

        public static string SecurityAuditViewResultDetailsColumn
        {
            get { return ResourceManager.GetString("SecurityAuditViewResultDetailsColumn", resourceCulture); }
        }

        public static string SecurityAuditViewResultExportButtonText
        {
            get { return ResourceManager.GetString("SecurityAuditViewResultExportButtonText", resourceCulture); }
        }

        public static string SecurityAuditViewResultExportButtonTooltip
        {
            get { return ResourceManager.GetString("SecurityAuditViewResultExportButtonTooltip", resourceCulture); }
        }

        public static string SecurityAuditViewResultGroupHeader
        {
            get { return ResourceManager.GetString("SecurityAuditViewResultGroupHeader", resourceCulture); }
        }

        public static string SecurityAuditViewResultLoginDetailsFormat
        {
            get { return ResourceManager.GetString("SecurityAuditViewResultLoginDetailsFormat", resourceCulture); }
        }

        public static string SecurityAuditViewResultLoginFailed
        {
            get { return ResourceManager.GetString("SecurityAuditViewResultLoginFailed", resourceCulture); }
        }

        public static string SecurityAuditViewResultLoginSuccess
        {
            get { return ResourceManager.GetString("SecurityAuditViewResultLoginSuccess", resourceCulture); }
        }

        public static string SecurityAuditViewResultMessageColumn
        {
            get { return ResourceManager.GetString("SecurityAuditViewResultMessageColumn", resourceCulture); }
        }

        public static string SecurityAuditViewResultPrintButtonText
        {
            get { return ResourceManager.GetString("SecurityAuditViewResultPrintButtonText", resourceCulture); }
        }

        public static string SecurityAuditViewResultPrintButtonTooltip
        {
            get { return ResourceManager.GetString("SecurityAuditViewResultPrintButtonTooltip", resourceCulture); }
        }

        public static string SecurityAuditViewResultPrintNameColumn
        {
            get { return ResourceManager.GetString("SecurityAuditViewResultPrintNameColumn", resourceCulture); }
        }

        public static string SecurityAuditViewResultsSessionSummaryDetailsHeader
        {
            get { return ResourceManager.GetString("SecurityAuditViewResultsSessionSummaryDetailsHeader", resourceCulture); }
        }

        public static string SecurityAuditViewResultTypeColumn
        {
            get { return ResourceManager.GetString("SecurityAuditViewResultTypeColumn", resourceCulture); }
        }

        public static string SecurityAuditViewResultUserColumn
        {
            get { return ResourceManager.GetString("SecurityAuditViewResultUserColumn", resourceCulture); }
        }

        public static string SecurityAuditViewResultVerifiedColumn
        {
            get { return ResourceManager.GetString("SecurityAuditViewResultVerifiedColumn", resourceCulture); }
        }

        public static string SecurityAuditViewSearchButtonText
        {
            get { return ResourceManager.GetString("SecurityAuditViewSearchButtonText", resourceCulture); }
        }

        public static string SecurityAuditViewSearchFiltersGroupHeader
        {
            get { return ResourceManager.GetString("SecurityAuditViewSearchFiltersGroupHeader", resourceCulture); }
        }

        public static string SecurityAuditViewTypeFilterLabel
        {
            get { return ResourceManager.GetString("SecurityAuditViewTypeFilterLabel", resourceCulture); }
        }

        public static string SecurityAuditViewUserFilterLabel
        {
            get { return ResourceManager.GetString("SecurityAuditViewUserFilterLabel", resourceCulture); }
        }

        public static string SecurityViewAuditTabHeader
        {
            get { return ResourceManager.GetString("SecurityViewAuditTabHeader", resourceCulture); }
        }

        public static string SecurityViewGeneralTabHeader
        {
            get { return ResourceManager.GetString("SecurityViewGeneralTabHeader", resourceCulture); }
        }

        public static string SecurityViewPrivilegesTabHeader
        {
            get { return ResourceManager.GetString("SecurityViewPrivilegesTabHeader", resourceCulture); }
        }

        public static string SecurityViewSignaturesTabHeader
        {
            get { return ResourceManager.GetString("SecurityViewSignaturesTabHeader", resourceCulture); }
        }

        public static string SettingsColorsTitle
        {
            get { return ResourceManager.GetString("SettingsColorsTitle", resourceCulture); }
        }

        public static string SettingsDesctiption
        {
            get { return ResourceManager.GetString("SettingsDesctiption", resourceCulture); }
        }

        public static string SettingsEmailReportingTitle
        {
            get { return ResourceManager.GetString("SettingsEmailReportingTitle", resourceCulture); }
        }

        public static string SettingsLogPathDescription
        {
            get { return ResourceManager.GetString("SettingsLogPathDescription", resourceCulture); }
        }

        public static string SettingsLogPathDescriptionHeader
        {
            get { return ResourceManager.GetString("SettingsLogPathDescriptionHeader", resourceCulture); }
        }

        public static string ThemeLake
        {
            get { return ResourceManager.GetString("ThemeLake", resourceCulture); }
        }

        public static string ThemeMist
        {
            get { return ResourceManager.GetString("ThemeMist", resourceCulture); }
        }

        public static string ThemeRain
        {
            get { return ResourceManager.GetString("ThemeRain", resourceCulture); }
        }

        public static string ThemeSelectorDescription
        {
            get { return ResourceManager.GetString("ThemeSelectorDescription", resourceCulture); }
        }

        public static string ThemeStorm
        {
            get { return ResourceManager.GetString("ThemeStorm", resourceCulture); }
        }

        public static string TrfDataLabel
        {
            get { return ResourceManager.GetString("TrfDataLabel", resourceCulture); }
        }
    }
}
