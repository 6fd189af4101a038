namespace Alteza.Mobile.Cross.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AppResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Alteza.Mobile.Cross.Resources.AppResources", typeof(AppResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string SelectVehicle {
            get {
                return ResourceManager.GetString("SelectVehicle", resourceCulture);
            }
        }
        
        internal static string strAccept {
            get {
                return ResourceManager.GetString("strAccept", resourceCulture);
            }
        }
        
        internal static string strAccompanyMessage {
            get {
                return ResourceManager.GetString("strAccompanyMessage", resourceCulture);
            }
        }
        
        internal static string strAccount {
            get {
                return ResourceManager.GetString("strAccount", resourceCulture);
            }
        }
        
        internal static string strActivatedSafetyRouteMsg {
            get {
                return ResourceManager.GetString("strActivatedSafetyRouteMsg", resourceCulture);
            }
        }
        
        internal static string strActivatedSafetyRouteUser {
            get {
                return ResourceManager.GetString("strActivatedSafetyRouteUser", resourceCulture);
            }
        }
        
        internal static string strAddContact {
            get {
                return ResourceManager.GetString("strAddContact", resourceCulture);
            }
        }
        
        internal static string strAgo {
            get {
                return ResourceManager.GetString("strAgo", resourceCulture);
            }
        }
        
        internal static string strAlarmAttend {
            get {
                return ResourceManager.GetString("strAlarmAttend", resourceCulture);
            }
        }
        
        internal static string strAlarmsUnanswered {
            get {
                return ResourceManager.GetString("strAlarmsUnanswered", resourceCulture);
            }
        }
        
        internal static string strAlertChangedPassword {
            get {
                return ResourceManager.GetString("strAlertChangedPassword", resourceCulture);
            }
        }
        
        internal static string strAlerts {
            get {
                return ResourceManager.GetString("strAlerts", resourceCulture);
            }
        }
        
        internal static string strAll {
            get {
                return ResourceManager.GetString("strAll", resourceCulture);
            }
        }
        
        internal static string strAllGroups {
            get {
                return ResourceManager.GetString("strAllGroups", resourceCulture);
            }
        }
        
        internal static string strAllStates {
            get {
                return ResourceManager.GetString("strAllStates", resourceCulture);
            }
        }
        
        internal static string strApply {
            get {
                return ResourceManager.GetString("strApply", resourceCulture);
            }
        }
        
        internal static string strAppNotInstalled {
            get {
                return ResourceManager.GetString("strAppNotInstalled", resourceCulture);
            }
        }
        
        internal static string strAssign {
            get {
                return ResourceManager.GetString("strAssign", resourceCulture);
            }
        }
        
        internal static string strAssigning {
            get {
                return ResourceManager.GetString("strAssigning", resourceCulture);
            }
        }
        
        internal static string strAssignRoute {
            get {
                return ResourceManager.GetString("strAssignRoute", resourceCulture);
            }
        }
        
        internal static string strAssignRouteUpper {
            get {
                return ResourceManager.GetString("strAssignRouteUpper", resourceCulture);
            }
        }
        
        internal static string strAttend {
            get {
                return ResourceManager.GetString("strAttend", resourceCulture);
            }
        }
        
        internal static string strAttendBy {
            get {
                return ResourceManager.GetString("strAttendBy", resourceCulture);
            }
        }
        
        internal static string strAttendText {
            get {
                return ResourceManager.GetString("strAttendText", resourceCulture);
            }
        }
        
        internal static string strAverageSpeed {
            get {
                return ResourceManager.GetString("strAverageSpeed", resourceCulture);
            }
        }
        
        internal static string strBalancePending {
            get {
                return ResourceManager.GetString("strBalancePending", resourceCulture);
            }
        }
        
        internal static string strBaloto {
            get {
                return ResourceManager.GetString("strBaloto", resourceCulture);
            }
        }
        
        internal static string strBancolombia {
            get {
                return ResourceManager.GetString("strBancolombia", resourceCulture);
            }
        }
        
        internal static string strBatteryDisconnectionDescription {
            get {
                return ResourceManager.GetString("strBatteryDisconnectionDescription", resourceCulture);
            }
        }
        
        internal static string strBatteryDisconnectionTitle {
            get {
                return ResourceManager.GetString("strBatteryDisconnectionTitle", resourceCulture);
            }
        }
        
        internal static string strBoarding1Description {
            get {
                return ResourceManager.GetString("strBoarding1Description", resourceCulture);
            }
        }
        
        internal static string strBoarding1Title {
            get {
                return ResourceManager.GetString("strBoarding1Title", resourceCulture);
            }
        }
        
        internal static string strBoarding2Description {
            get {
                return ResourceManager.GetString("strBoarding2Description", resourceCulture);
            }
        }
        
        internal static string strBoarding2Title {
            get {
                return ResourceManager.GetString("strBoarding2Title", resourceCulture);
            }
        }
        
        internal static string strBoarding3Description {
            get {
                return ResourceManager.GetString("strBoarding3Description", resourceCulture);
            }
        }
        
        internal static string strBoarding3Title {
            get {
                return ResourceManager.GetString("strBoarding3Title", resourceCulture);
            }
        }
        
        internal static string strBoarding4Description {
            get {
                return ResourceManager.GetString("strBoarding4Description", resourceCulture);
            }
        }
        
        internal static string strBoarding4Title {
            get {
                return ResourceManager.GetString("strBoarding4Title", resourceCulture);
            }
        }
        
        internal static string strButtonAttend {
            get {
                return ResourceManager.GetString("strButtonAttend", resourceCulture);
            }
        }
        
        internal static string strButtonNotAlert {
            get {
                return ResourceManager.GetString("strButtonNotAlert", resourceCulture);
            }
        }
        
        internal static string strButtonReintentError {
            get {
                return ResourceManager.GetString("strButtonReintentError", resourceCulture);
            }
        }
        
        internal static string strCall {
            get {
                return ResourceManager.GetString("strCall", resourceCulture);
            }
        }
        
        internal static string strCancel {
            get {
                return ResourceManager.GetString("strCancel", resourceCulture);
            }
        }
        
        internal static string strCantConfigureNotifications {
            get {
                return ResourceManager.GetString("strCantConfigureNotifications", resourceCulture);
            }
        }
        
        internal static string strChainStores {
            get {
                return ResourceManager.GetString("strChainStores", resourceCulture);
            }
        }
        
        internal static string strChangeLocation {
            get {
                return ResourceManager.GetString("strChangeLocation", resourceCulture);
            }
        }
        
        internal static string strChooseInMap {
            get {
                return ResourceManager.GetString("strChooseInMap", resourceCulture);
            }
        }
        
        internal static string strCleanFilter {
            get {
                return ResourceManager.GetString("strCleanFilter", resourceCulture);
            }
        }
        
        internal static string strClearAll {
            get {
                return ResourceManager.GetString("strClearAll", resourceCulture);
            }
        }
        
        internal static string strClearAllMessageDescription {
            get {
                return ResourceManager.GetString("strClearAllMessageDescription", resourceCulture);
            }
        }
        
        internal static string strClearAllMessageTitle {
            get {
                return ResourceManager.GetString("strClearAllMessageTitle", resourceCulture);
            }
        }
        
        internal static string strComment {
            get {
                return ResourceManager.GetString("strComment", resourceCulture);
            }
        }
        
        internal static string strCommentAttend {
            get {
                return ResourceManager.GetString("strCommentAttend", resourceCulture);
            }
        }
        
        internal static string strComunicateUs {
            get {
                return ResourceManager.GetString("strComunicateUs", resourceCulture);
            }
        }
        
        internal static string strConfiguration {
            get {
                return ResourceManager.GetString("strConfiguration", resourceCulture);
            }
        }
        
        internal static string strConfigurationAutoDesc {
            get {
                return ResourceManager.GetString("strConfigurationAutoDesc", resourceCulture);
            }
        }
        
        internal static string strConfigurationAutoTitle {
            get {
                return ResourceManager.GetString("strConfigurationAutoTitle", resourceCulture);
            }
        }
        
        internal static string strConfigurationDesc {
            get {
                return ResourceManager.GetString("strConfigurationDesc", resourceCulture);
            }
        }
        
        internal static string strConfigurationTitle {
            get {
                return ResourceManager.GetString("strConfigurationTitle", resourceCulture);
            }
        }
        
        internal static string strContactsCustomerService {
            get {
                return ResourceManager.GetString("strContactsCustomerService", resourceCulture);
            }
        }
        
        internal static string strContactsCustomerServiceEmail {
            get {
                return ResourceManager.GetString("strContactsCustomerServiceEmail", resourceCulture);
            }
        }
        
        internal static string strContactsNote {
            get {
                return ResourceManager.GetString("strContactsNote", resourceCulture);
            }
        }
        
        internal static string strContactUs {
            get {
                return ResourceManager.GetString("strContactUs", resourceCulture);
            }
        }
        
        internal static string strContactUsLower {
            get {
                return ResourceManager.GetString("strContactUsLower", resourceCulture);
            }
        }
        
        internal static string strContinue {
            get {
                return ResourceManager.GetString("strContinue", resourceCulture);
            }
        }
        
        internal static string strContract {
            get {
                return ResourceManager.GetString("strContract", resourceCulture);
            }
        }
        
        internal static string strCreateContact {
            get {
                return ResourceManager.GetString("strCreateContact", resourceCulture);
            }
        }
        
        internal static string strCurrentAccount {
            get {
                return ResourceManager.GetString("strCurrentAccount", resourceCulture);
            }
        }
        
        internal static string strCurrentLocation {
            get {
                return ResourceManager.GetString("strCurrentLocation", resourceCulture);
            }
        }
        
        internal static string strDay {
            get {
                return ResourceManager.GetString("strDay", resourceCulture);
            }
        }
        
        internal static string strDays {
            get {
                return ResourceManager.GetString("strDays", resourceCulture);
            }
        }
        
        internal static string strDelete {
            get {
                return ResourceManager.GetString("strDelete", resourceCulture);
            }
        }
        
        internal static string strDeleted {
            get {
                return ResourceManager.GetString("strDeleted", resourceCulture);
            }
        }
        
        internal static string strDeposit {
            get {
                return ResourceManager.GetString("strDeposit", resourceCulture);
            }
        }
        
        internal static string strDepositInvoice {
            get {
                return ResourceManager.GetString("strDepositInvoice", resourceCulture);
            }
        }
        
        internal static string strDescriptionAssignRoute {
            get {
                return ResourceManager.GetString("strDescriptionAssignRoute", resourceCulture);
            }
        }
        
        internal static string strDescriptionError {
            get {
                return ResourceManager.GetString("strDescriptionError", resourceCulture);
            }
        }
        
        internal static string strDescriptionFritsWithOutService {
            get {
                return ResourceManager.GetString("strDescriptionFritsWithOutService", resourceCulture);
            }
        }
        
        internal static string strDescriptionLoadAlarm {
            get {
                return ResourceManager.GetString("strDescriptionLoadAlarm", resourceCulture);
            }
        }
        
        internal static string strDescriptionMessageSettingsNotify {
            get {
                return ResourceManager.GetString("strDescriptionMessageSettingsNotify", resourceCulture);
            }
        }
        
        internal static string strDescriptionRouteHistory {
            get {
                return ResourceManager.GetString("strDescriptionRouteHistory", resourceCulture);
            }
        }
        
        internal static string strDescriptionSecondWithOutService {
            get {
                return ResourceManager.GetString("strDescriptionSecondWithOutService", resourceCulture);
            }
        }
        
        internal static string strDescriptionThirdWithOutService {
            get {
                return ResourceManager.GetString("strDescriptionThirdWithOutService", resourceCulture);
            }
        }
        
        internal static string strDescriptionWithoutFinishRoutes {
            get {
                return ResourceManager.GetString("strDescriptionWithoutFinishRoutes", resourceCulture);
            }
        }
        
        internal static string strDiagFailedRequest {
            get {
                return ResourceManager.GetString("strDiagFailedRequest", resourceCulture);
            }
        }
        
        internal static string strDiagNoRoute {
            get {
                return ResourceManager.GetString("strDiagNoRoute", resourceCulture);
            }
        }
        
        internal static string strDialError {
            get {
                return ResourceManager.GetString("strDialError", resourceCulture);
            }
        }
        
        internal static string strDialogRolesConfirm {
            get {
                return ResourceManager.GetString("strDialogRolesConfirm", resourceCulture);
            }
        }
        
        internal static string strDialogRolesMsg {
            get {
                return ResourceManager.GetString("strDialogRolesMsg", resourceCulture);
            }
        }
        
        internal static string strDialogRolesTitle {
            get {
                return ResourceManager.GetString("strDialogRolesTitle", resourceCulture);
            }
        }
        
        internal static string strDisableButtonMessage {
            get {
                return ResourceManager.GetString("strDisableButtonMessage", resourceCulture);
            }
        }
        
        internal static string strDone {
            get {
                return ResourceManager.GetString("strDone", resourceCulture);
            }
        }
        
        internal static string strDownloadInvoice {
            get {
                return ResourceManager.GetString("strDownloadInvoice", resourceCulture);
            }
        }
        
        internal static string strDueDate {
            get {
                return ResourceManager.GetString("strDueDate", resourceCulture);
            }
        }
        
        internal static string strEast {
            get {
                return ResourceManager.GetString("strEast", resourceCulture);
            }
        }
        
        internal static string strEfecty {
            get {
                return ResourceManager.GetString("strEfecty", resourceCulture);
            }
        }
        
        internal static string strElectronicTransfer {
            get {
                return ResourceManager.GetString("strElectronicTransfer", resourceCulture);
            }
        }
        
        internal static string strEmail {
            get {
                return ResourceManager.GetString("strEmail", resourceCulture);
            }
        }
        
        internal static string strEmailContact {
            get {
                return ResourceManager.GetString("strEmailContact", resourceCulture);
            }
        }
        
        internal static string strEmailForgot {
            get {
                return ResourceManager.GetString("strEmailForgot", resourceCulture);
            }
        }
        
        internal static string strEndDate {
            get {
                return ResourceManager.GetString("strEndDate", resourceCulture);
            }
        }
        
        internal static string strEndPoint {
            get {
                return ResourceManager.GetString("strEndPoint", resourceCulture);
            }
        }
        
        internal static string strEnrollAccount {
            get {
                return ResourceManager.GetString("strEnrollAccount", resourceCulture);
            }
        }
        
        internal static string strErrorAlarmAttended {
            get {
                return ResourceManager.GetString("strErrorAlarmAttended", resourceCulture);
            }
        }
        
        internal static string strErrorAttend {
            get {
                return ResourceManager.GetString("strErrorAttend", resourceCulture);
            }
        }
        
        internal static string strException {
            get {
                return ResourceManager.GetString("strException", resourceCulture);
            }
        }
        
        internal static string strExpirationDate {
            get {
                return ResourceManager.GetString("strExpirationDate", resourceCulture);
            }
        }
        
        internal static string strFailedAssignRoute {
            get {
                return ResourceManager.GetString("strFailedAssignRoute", resourceCulture);
            }
        }
        
        internal static string strFailedDestination {
            get {
                return ResourceManager.GetString("strFailedDestination", resourceCulture);
            }
        }
        
        internal static string strFailedFinishRoute {
            get {
                return ResourceManager.GetString("strFailedFinishRoute", resourceCulture);
            }
        }
        
        internal static string strFailedLocation {
            get {
                return ResourceManager.GetString("strFailedLocation", resourceCulture);
            }
        }
        
        internal static string strFaqs {
            get {
                return ResourceManager.GetString("strFaqs", resourceCulture);
            }
        }
        
        internal static string strFeedback {
            get {
                return ResourceManager.GetString("strFeedback", resourceCulture);
            }
        }
        
        internal static string strFeedbackComments {
            get {
                return ResourceManager.GetString("strFeedbackComments", resourceCulture);
            }
        }
        
        internal static string strFeedbackSend {
            get {
                return ResourceManager.GetString("strFeedbackSend", resourceCulture);
            }
        }
        
        internal static string strFilters {
            get {
                return ResourceManager.GetString("strFilters", resourceCulture);
            }
        }
        
        internal static string strFinishRoute {
            get {
                return ResourceManager.GetString("strFinishRoute", resourceCulture);
            }
        }
        
        internal static string strFinishRouteUpper {
            get {
                return ResourceManager.GetString("strFinishRouteUpper", resourceCulture);
            }
        }
        
        internal static string strFirstAlarmText {
            get {
                return ResourceManager.GetString("strFirstAlarmText", resourceCulture);
            }
        }
        
        internal static string strForgotPassword {
            get {
                return ResourceManager.GetString("strForgotPassword", resourceCulture);
            }
        }
        
        internal static string strForgotPasswordDescription {
            get {
                return ResourceManager.GetString("strForgotPasswordDescription", resourceCulture);
            }
        }
        
        internal static string strForgotPasswordExt {
            get {
                return ResourceManager.GetString("strForgotPasswordExt", resourceCulture);
            }
        }
        
        internal static string strForgotPasswordLATAM {
            get {
                return ResourceManager.GetString("strForgotPasswordLATAM", resourceCulture);
            }
        }
        
        internal static string strForgotPasswordMail {
            get {
                return ResourceManager.GetString("strForgotPasswordMail", resourceCulture);
            }
        }
        
        internal static string strForgotPasswordTitle {
            get {
                return ResourceManager.GetString("strForgotPasswordTitle", resourceCulture);
            }
        }
        
        internal static string strForgotPasswordUS {
            get {
                return ResourceManager.GetString("strForgotPasswordUS", resourceCulture);
            }
        }
        
        internal static string strFrom {
            get {
                return ResourceManager.GetString("strFrom", resourceCulture);
            }
        }
        
        internal static string strFuelLevel {
            get {
                return ResourceManager.GetString("strFuelLevel", resourceCulture);
            }
        }
        
        internal static string strGeofencesDescription {
            get {
                return ResourceManager.GetString("strGeofencesDescription", resourceCulture);
            }
        }
        
        internal static string strGeofencesTitle {
            get {
                return ResourceManager.GetString("strGeofencesTitle", resourceCulture);
            }
        }
        
        internal static string strGoogleNote {
            get {
                return ResourceManager.GetString("strGoogleNote", resourceCulture);
            }
        }
        
        internal static string strGoSettingsDescriptionNotification {
            get {
                return ResourceManager.GetString("strGoSettingsDescriptionNotification", resourceCulture);
            }
        }
        
        internal static string strGotIt {
            get {
                return ResourceManager.GetString("strGotIt", resourceCulture);
            }
        }
        
        internal static string strGoToSetting {
            get {
                return ResourceManager.GetString("strGoToSetting", resourceCulture);
            }
        }
        
        internal static string strGreat {
            get {
                return ResourceManager.GetString("strGreat", resourceCulture);
            }
        }
        
        internal static string strGroups {
            get {
                return ResourceManager.GetString("strGroups", resourceCulture);
            }
        }
        
        internal static string strHello {
            get {
                return ResourceManager.GetString("strHello", resourceCulture);
            }
        }
        
        internal static string strHigh {
            get {
                return ResourceManager.GetString("strHigh", resourceCulture);
            }
        }
        
        internal static string strHistoryTransactions {
            get {
                return ResourceManager.GetString("strHistoryTransactions", resourceCulture);
            }
        }
        
        internal static string strHour {
            get {
                return ResourceManager.GetString("strHour", resourceCulture);
            }
        }
        
        internal static string strHours {
            get {
                return ResourceManager.GetString("strHours", resourceCulture);
            }
        }
        
        internal static string strIdError {
            get {
                return ResourceManager.GetString("strIdError", resourceCulture);
            }
        }
        
        internal static string strIdle {
            get {
                return ResourceManager.GetString("strIdle", resourceCulture);
            }
        }
        
        internal static string strIdleDescription {
            get {
                return ResourceManager.GetString("strIdleDescription", resourceCulture);
            }
        }
        
        internal static string strIdleTitle {
            get {
                return ResourceManager.GetString("strIdleTitle", resourceCulture);
            }
        }
        
        internal static string strIn {
            get {
                return ResourceManager.GetString("strIn", resourceCulture);
            }
        }
        
        internal static string strIndications {
            get {
                return ResourceManager.GetString("strIndications", resourceCulture);
            }
        }
        
        internal static string strInformationDescriptionLatam {
            get {
                return ResourceManager.GetString("strInformationDescriptionLatam", resourceCulture);
            }
        }
        
        internal static string strInformationDescriptionNotification {
            get {
                return ResourceManager.GetString("strInformationDescriptionNotification", resourceCulture);
            }
        }
        
        internal static string strInformationTitleNotification {
            get {
                return ResourceManager.GetString("strInformationTitleNotification", resourceCulture);
            }
        }
        
        internal static string strInitialAddress {
            get {
                return ResourceManager.GetString("strInitialAddress", resourceCulture);
            }
        }
        
        internal static string strInitialDate {
            get {
                return ResourceManager.GetString("strInitialDate", resourceCulture);
            }
        }
        
        internal static string strInterrogate {
            get {
                return ResourceManager.GetString("strInterrogate", resourceCulture);
            }
        }
        
        internal static string strInvalidAddres {
            get {
                return ResourceManager.GetString("strInvalidAddres", resourceCulture);
            }
        }
        
        internal static string strInvocesTextOption {
            get {
                return ResourceManager.GetString("strInvocesTextOption", resourceCulture);
            }
        }
        
        internal static string strInvoice {
            get {
                return ResourceManager.GetString("strInvoice", resourceCulture);
            }
        }
        
        internal static string strInvoiceDate {
            get {
                return ResourceManager.GetString("strInvoiceDate", resourceCulture);
            }
        }
        
        internal static string strInvoiceDue {
            get {
                return ResourceManager.GetString("strInvoiceDue", resourceCulture);
            }
        }
        
        internal static string strInvoicePending {
            get {
                return ResourceManager.GetString("strInvoicePending", resourceCulture);
            }
        }
        
        internal static string strInvoicePeriod {
            get {
                return ResourceManager.GetString("strInvoicePeriod", resourceCulture);
            }
        }
        
        internal static string strInvoices {
            get {
                return ResourceManager.GetString("strInvoices", resourceCulture);
            }
        }
        
        internal static string strInvoieNumber {
            get {
                return ResourceManager.GetString("strInvoieNumber", resourceCulture);
            }
        }
        
        internal static string strItLasted {
            get {
                return ResourceManager.GetString("strItLasted", resourceCulture);
            }
        }
        
        internal static string strKilometers {
            get {
                return ResourceManager.GetString("strKilometers", resourceCulture);
            }
        }
        
        internal static string strLastAlarmText {
            get {
                return ResourceManager.GetString("strLastAlarmText", resourceCulture);
            }
        }
        
        internal static string strLevelBattery {
            get {
                return ResourceManager.GetString("strLevelBattery", resourceCulture);
            }
        }
        
        internal static string strLoading {
            get {
                return ResourceManager.GetString("strLoading", resourceCulture);
            }
        }
        
        internal static string strLoadingData {
            get {
                return ResourceManager.GetString("strLoadingData", resourceCulture);
            }
        }
        
        internal static string strLoadingLocation {
            get {
                return ResourceManager.GetString("strLoadingLocation", resourceCulture);
            }
        }
        
        internal static string strLocatedDescription {
            get {
                return ResourceManager.GetString("strLocatedDescription", resourceCulture);
            }
        }
        
        internal static string strLocatedError {
            get {
                return ResourceManager.GetString("strLocatedError", resourceCulture);
            }
        }
        
        internal static string strLocatedInformation {
            get {
                return ResourceManager.GetString("strLocatedInformation", resourceCulture);
            }
        }
        
        internal static string strLocatedOK {
            get {
                return ResourceManager.GetString("strLocatedOK", resourceCulture);
            }
        }
        
        internal static string strLocatedQuestion {
            get {
                return ResourceManager.GetString("strLocatedQuestion", resourceCulture);
            }
        }
        
        internal static string strLocatingDescription {
            get {
                return ResourceManager.GetString("strLocatingDescription", resourceCulture);
            }
        }
        
        internal static string strLocationNotAvailableDescription {
            get {
                return ResourceManager.GetString("strLocationNotAvailableDescription", resourceCulture);
            }
        }
        
        internal static string strLocationNotAvailableTitle {
            get {
                return ResourceManager.GetString("strLocationNotAvailableTitle", resourceCulture);
            }
        }
        
        internal static string strLogin {
            get {
                return ResourceManager.GetString("strLogin", resourceCulture);
            }
        }
        
        internal static string strLoginFields {
            get {
                return ResourceManager.GetString("strLoginFields", resourceCulture);
            }
        }
        
        internal static string strLoginIncorrect {
            get {
                return ResourceManager.GetString("strLoginIncorrect", resourceCulture);
            }
        }
        
        internal static string strLogintext {
            get {
                return ResourceManager.GetString("strLogintext", resourceCulture);
            }
        }
        
        internal static string strLow {
            get {
                return ResourceManager.GetString("strLow", resourceCulture);
            }
        }
        
        internal static string strMailError {
            get {
                return ResourceManager.GetString("strMailError", resourceCulture);
            }
        }
        
        internal static string strMap {
            get {
                return ResourceManager.GetString("strMap", resourceCulture);
            }
        }
        
        internal static string strMapsLocationNotFound {
            get {
                return ResourceManager.GetString("strMapsLocationNotFound", resourceCulture);
            }
        }
        
        internal static string strMapsLocationNotFoundDesc {
            get {
                return ResourceManager.GetString("strMapsLocationNotFoundDesc", resourceCulture);
            }
        }
        
        internal static string strMapType {
            get {
                return ResourceManager.GetString("strMapType", resourceCulture);
            }
        }
        
        internal static string strMapTypeDefault {
            get {
                return ResourceManager.GetString("strMapTypeDefault", resourceCulture);
            }
        }
        
        internal static string strMapTypeRelief {
            get {
                return ResourceManager.GetString("strMapTypeRelief", resourceCulture);
            }
        }
        
        internal static string strMapTypeSatellite {
            get {
                return ResourceManager.GetString("strMapTypeSatellite", resourceCulture);
            }
        }
        
        internal static string strMapTypeTraffic {
            get {
                return ResourceManager.GetString("strMapTypeTraffic", resourceCulture);
            }
        }
        
        internal static string strMarcoGreeting {
            get {
                return ResourceManager.GetString("strMarcoGreeting", resourceCulture);
            }
        }
        
        internal static string strMaxTimeToStopNotification {
            get {
                return ResourceManager.GetString("strMaxTimeToStopNotification", resourceCulture);
            }
        }
        
        internal static string strMessageAssigningRoute {
            get {
                return ResourceManager.GetString("strMessageAssigningRoute", resourceCulture);
            }
        }
        
        internal static string strMessageAttend {
            get {
                return ResourceManager.GetString("strMessageAttend", resourceCulture);
            }
        }
        
        internal static string strMessageAttended {
            get {
                return ResourceManager.GetString("strMessageAttended", resourceCulture);
            }
        }
        
        internal static string strMessageFinalizingRoute {
            get {
                return ResourceManager.GetString("strMessageFinalizingRoute", resourceCulture);
            }
        }
        
        internal static string strMessageFinishRoute {
            get {
                return ResourceManager.GetString("strMessageFinishRoute", resourceCulture);
            }
        }
        
        internal static string strMessageReintentSatellite {
            get {
                return ResourceManager.GetString("strMessageReintentSatellite", resourceCulture);
            }
        }
        
        internal static string strMessageReintentTurnOffSatellite {
            get {
                return ResourceManager.GetString("strMessageReintentTurnOffSatellite", resourceCulture);
            }
        }
        
        internal static string strMessageValidatorActiveNotification {
            get {
                return ResourceManager.GetString("strMessageValidatorActiveNotification", resourceCulture);
            }
        }
        
        internal static string strMessageWitoutInformation {
            get {
                return ResourceManager.GetString("strMessageWitoutInformation", resourceCulture);
            }
        }
        
        internal static string strMiles {
            get {
                return ResourceManager.GetString("strMiles", resourceCulture);
            }
        }
        
        internal static string strMilesTraveledDescription {
            get {
                return ResourceManager.GetString("strMilesTraveledDescription", resourceCulture);
            }
        }
        
        internal static string strMilesTraveledTitle {
            get {
                return ResourceManager.GetString("strMilesTraveledTitle", resourceCulture);
            }
        }
        
        internal static string strMinTimeToStopNotification {
            get {
                return ResourceManager.GetString("strMinTimeToStopNotification", resourceCulture);
            }
        }
        
        internal static string strMinute {
            get {
                return ResourceManager.GetString("strMinute", resourceCulture);
            }
        }
        
        internal static string strMinutes {
            get {
                return ResourceManager.GetString("strMinutes", resourceCulture);
            }
        }
        
        internal static string strMonth {
            get {
                return ResourceManager.GetString("strMonth", resourceCulture);
            }
        }
        
        internal static string strMonths {
            get {
                return ResourceManager.GetString("strMonths", resourceCulture);
            }
        }
        
        internal static string strMovement {
            get {
                return ResourceManager.GetString("strMovement", resourceCulture);
            }
        }
        
        internal static string strNameError {
            get {
                return ResourceManager.GetString("strNameError", resourceCulture);
            }
        }
        
        internal static string strNameLastName {
            get {
                return ResourceManager.GetString("strNameLastName", resourceCulture);
            }
        }
        
        internal static string strNationalfreephoneline {
            get {
                return ResourceManager.GetString("strNationalfreephoneline", resourceCulture);
            }
        }
        
        internal static string strNationalline {
            get {
                return ResourceManager.GetString("strNationalline", resourceCulture);
            }
        }
        
        internal static string strNavigationMessage {
            get {
                return ResourceManager.GetString("strNavigationMessage", resourceCulture);
            }
        }
        
        internal static string strNeed {
            get {
                return ResourceManager.GetString("strNeed", resourceCulture);
            }
        }
        
        internal static string strNew {
            get {
                return ResourceManager.GetString("strNew", resourceCulture);
            }
        }
        
        internal static string strNewVersion {
            get {
                return ResourceManager.GetString("strNewVersion", resourceCulture);
            }
        }
        
        internal static string strNewVersionAvailable {
            get {
                return ResourceManager.GetString("strNewVersionAvailable", resourceCulture);
            }
        }
        
        internal static string strNo {
            get {
                return ResourceManager.GetString("strNo", resourceCulture);
            }
        }
        
        internal static string strNO2 {
            get {
                return ResourceManager.GetString("strNO2", resourceCulture);
            }
        }
        
        internal static string strNoAvailableRoutes {
            get {
                return ResourceManager.GetString("strNoAvailableRoutes", resourceCulture);
            }
        }
        
        internal static string strNoAvailableRouteTryAgain {
            get {
                return ResourceManager.GetString("strNoAvailableRouteTryAgain", resourceCulture);
            }
        }
        
        internal static string strNoReportText {
            get {
                return ResourceManager.GetString("strNoReportText", resourceCulture);
            }
        }
        
        internal static string strNorthEast {
            get {
                return ResourceManager.GetString("strNorthEast", resourceCulture);
            }
        }
        
        internal static string strNorthward {
            get {
                return ResourceManager.GetString("strNorthward", resourceCulture);
            }
        }
        
        internal static string strNorthWest {
            get {
                return ResourceManager.GetString("strNorthWest", resourceCulture);
            }
        }
        
        internal static string strNoSignal {
            get {
                return ResourceManager.GetString("strNoSignal", resourceCulture);
            }
        }
        
        internal static string strNoticeAproximate {
            get {
                return ResourceManager.GetString("strNoticeAproximate", resourceCulture);
            }
        }
        
        internal static string strNoticeSuspended {
            get {
                return ResourceManager.GetString("strNoticeSuspended", resourceCulture);
            }
        }
        
        internal static string strNoticeSuspendedForDays {
            get {
                return ResourceManager.GetString("strNoticeSuspendedForDays", resourceCulture);
            }
        }
        
        internal static string strNotificationConfiguration {
            get {
                return ResourceManager.GetString("strNotificationConfiguration", resourceCulture);
            }
        }
        
        internal static string strNotifyActivationValidation {
            get {
                return ResourceManager.GetString("strNotifyActivationValidation", resourceCulture);
            }
        }
        
        internal static string strNotInterrogate {
            get {
                return ResourceManager.GetString("strNotInterrogate", resourceCulture);
            }
        }
        
        internal static string strNotLocatedAvailableNumber {
            get {
                return ResourceManager.GetString("strNotLocatedAvailableNumber", resourceCulture);
            }
        }
        
        internal static string strNotLocatedDescription {
            get {
                return ResourceManager.GetString("strNotLocatedDescription", resourceCulture);
            }
        }
        
        internal static string strNotLocatedInformation {
            get {
                return ResourceManager.GetString("strNotLocatedInformation", resourceCulture);
            }
        }
        
        internal static string strNotLocatedNotification {
            get {
                return ResourceManager.GetString("strNotLocatedNotification", resourceCulture);
            }
        }
        
        internal static string strNotLocatedQuestion {
            get {
                return ResourceManager.GetString("strNotLocatedQuestion", resourceCulture);
            }
        }
        
        internal static string strNotLocationCurrent {
            get {
                return ResourceManager.GetString("strNotLocationCurrent", resourceCulture);
            }
        }
        
        internal static string strNotLocationVehicles {
            get {
                return ResourceManager.GetString("strNotLocationVehicles", resourceCulture);
            }
        }
        
        internal static string strNotOffDescription {
            get {
                return ResourceManager.GetString("strNotOffDescription", resourceCulture);
            }
        }
        
        internal static string strNotOnDescription {
            get {
                return ResourceManager.GetString("strNotOnDescription", resourceCulture);
            }
        }
        
        internal static string strNotSignOut {
            get {
                return ResourceManager.GetString("strNotSignOut", resourceCulture);
            }
        }
        
        internal static string strOff {
            get {
                return ResourceManager.GetString("strOff", resourceCulture);
            }
        }
        
        internal static string strOffDescription {
            get {
                return ResourceManager.GetString("strOffDescription", resourceCulture);
            }
        }
        
        internal static string strOffError {
            get {
                return ResourceManager.GetString("strOffError", resourceCulture);
            }
        }
        
        internal static string strOffline {
            get {
                return ResourceManager.GetString("strOffline", resourceCulture);
            }
        }
        
        internal static string strOK {
            get {
                return ResourceManager.GetString("strOK", resourceCulture);
            }
        }
        
        internal static string strOn {
            get {
                return ResourceManager.GetString("strOn", resourceCulture);
            }
        }
        
        internal static string strOnDescription {
            get {
                return ResourceManager.GetString("strOnDescription", resourceCulture);
            }
        }
        
        internal static string strOpenWith {
            get {
                return ResourceManager.GetString("strOpenWith", resourceCulture);
            }
        }
        
        internal static string strOthers {
            get {
                return ResourceManager.GetString("strOthers", resourceCulture);
            }
        }
        
        internal static string strOverSpeedLimit {
            get {
                return ResourceManager.GetString("strOverSpeedLimit", resourceCulture);
            }
        }
        
        internal static string strPassword {
            get {
                return ResourceManager.GetString("strPassword", resourceCulture);
            }
        }
        
        internal static string strPayButton {
            get {
                return ResourceManager.GetString("strPayButton", resourceCulture);
            }
        }
        
        internal static string strPayInvoice {
            get {
                return ResourceManager.GetString("strPayInvoice", resourceCulture);
            }
        }
        
        internal static string strPaymentMethods {
            get {
                return ResourceManager.GetString("strPaymentMethods", resourceCulture);
            }
        }
        
        internal static string strPaymentPoints {
            get {
                return ResourceManager.GetString("strPaymentPoints", resourceCulture);
            }
        }
        
        internal static string strPayments {
            get {
                return ResourceManager.GetString("strPayments", resourceCulture);
            }
        }
        
        internal static string strPayPointsDescription {
            get {
                return ResourceManager.GetString("strPayPointsDescription", resourceCulture);
            }
        }
        
        internal static string strPayPointsTitle {
            get {
                return ResourceManager.GetString("strPayPointsTitle", resourceCulture);
            }
        }
        
        internal static string strPermissionsDescription {
            get {
                return ResourceManager.GetString("strPermissionsDescription", resourceCulture);
            }
        }
        
        internal static string strPermissionsTitle {
            get {
                return ResourceManager.GetString("strPermissionsTitle", resourceCulture);
            }
        }
        
        internal static string strPhoneError {
            get {
                return ResourceManager.GetString("strPhoneError", resourceCulture);
            }
        }
        
        internal static string strPhoneline {
            get {
                return ResourceManager.GetString("strPhoneline", resourceCulture);
            }
        }
        
        internal static string strPhoneNumber {
            get {
                return ResourceManager.GetString("strPhoneNumber", resourceCulture);
            }
        }
        
        internal static string strPointsPay {
            get {
                return ResourceManager.GetString("strPointsPay", resourceCulture);
            }
        }
        
        internal static string strPostpone {
            get {
                return ResourceManager.GetString("strPostpone", resourceCulture);
            }
        }
        
        internal static string strProFilter {
            get {
                return ResourceManager.GetString("strProFilter", resourceCulture);
            }
        }
        
        internal static string strProGetVehicle {
            get {
                return ResourceManager.GetString("strProGetVehicle", resourceCulture);
            }
        }
        
        internal static string strProLoginUser {
            get {
                return ResourceManager.GetString("strProLoginUser", resourceCulture);
            }
        }
        
        internal static string strProRoute {
            get {
                return ResourceManager.GetString("strProRoute", resourceCulture);
            }
        }
        
        internal static string strRatingAsk {
            get {
                return ResourceManager.GetString("strRatingAsk", resourceCulture);
            }
        }
        
        internal static string strRatingMessage {
            get {
                return ResourceManager.GetString("strRatingMessage", resourceCulture);
            }
        }
        
        internal static string strRatingMessageNo {
            get {
                return ResourceManager.GetString("strRatingMessageNo", resourceCulture);
            }
        }
        
        internal static string strRatingMessageYes {
            get {
                return ResourceManager.GetString("strRatingMessageYes", resourceCulture);
            }
        }
        
        internal static string strRatingTitle {
            get {
                return ResourceManager.GetString("strRatingTitle", resourceCulture);
            }
        }
        
        internal static string strReadAndWriteNotAvailableDescription {
            get {
                return ResourceManager.GetString("strReadAndWriteNotAvailableDescription", resourceCulture);
            }
        }
        
        internal static string strReadAndWriteNotAvailableTitle {
            get {
                return ResourceManager.GetString("strReadAndWriteNotAvailableTitle", resourceCulture);
            }
        }
        
        internal static string strRefresh {
            get {
                return ResourceManager.GetString("strRefresh", resourceCulture);
            }
        }
        
        internal static string strRemoved {
            get {
                return ResourceManager.GetString("strRemoved", resourceCulture);
            }
        }
        
        internal static string strRetry {
            get {
                return ResourceManager.GetString("strRetry", resourceCulture);
            }
        }
        
        internal static string strRouteAssign {
            get {
                return ResourceManager.GetString("strRouteAssign", resourceCulture);
            }
        }
        
        internal static string strRouteFinish {
            get {
                return ResourceManager.GetString("strRouteFinish", resourceCulture);
            }
        }
        
        internal static string strRouteHistory {
            get {
                return ResourceManager.GetString("strRouteHistory", resourceCulture);
            }
        }
        
        internal static string strRouteHistoryUpper {
            get {
                return ResourceManager.GetString("strRouteHistoryUpper", resourceCulture);
            }
        }
        
        internal static string strRouteMovement {
            get {
                return ResourceManager.GetString("strRouteMovement", resourceCulture);
            }
        }
        
        internal static string strRouteOfTheDay {
            get {
                return ResourceManager.GetString("strRouteOfTheDay", resourceCulture);
            }
        }
        
        internal static string strRoutes {
            get {
                return ResourceManager.GetString("strRoutes", resourceCulture);
            }
        }
        
        internal static string strRouteStop {
            get {
                return ResourceManager.GetString("strRouteStop", resourceCulture);
            }
        }
        
        internal static string strSafeJourney {
            get {
                return ResourceManager.GetString("strSafeJourney", resourceCulture);
            }
        }
        
        internal static string strSafeModeActivated {
            get {
                return ResourceManager.GetString("strSafeModeActivated", resourceCulture);
            }
        }
        
        internal static string strSafeModeDestinationConfig {
            get {
                return ResourceManager.GetString("strSafeModeDestinationConfig", resourceCulture);
            }
        }
        
        internal static string strSafetyActivateQuest {
            get {
                return ResourceManager.GetString("strSafetyActivateQuest", resourceCulture);
            }
        }
        
        internal static string strSafetyRoute {
            get {
                return ResourceManager.GetString("strSafetyRoute", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteAccompanyMe {
            get {
                return ResourceManager.GetString("strSafetyRouteAccompanyMe", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteAccompanyToday {
            get {
                return ResourceManager.GetString("strSafetyRouteAccompanyToday", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteActivationUnAvailable {
            get {
                return ResourceManager.GetString("strSafetyRouteActivationUnAvailable", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteArrival {
            get {
                return ResourceManager.GetString("strSafetyRouteArrival", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteBetaVersion {
            get {
                return ResourceManager.GetString("strSafetyRouteBetaVersion", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteCellPhoneNumber {
            get {
                return ResourceManager.GetString("strSafetyRouteCellPhoneNumber", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteChooseArrivalPoint {
            get {
                return ResourceManager.GetString("strSafetyRouteChooseArrivalPoint", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteChooseLocation {
            get {
                return ResourceManager.GetString("strSafetyRouteChooseLocation", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteClosed {
            get {
                return ResourceManager.GetString("strSafetyRouteClosed", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteConfirmActive {
            get {
                return ResourceManager.GetString("strSafetyRouteConfirmActive", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteConfirmComment1 {
            get {
                return ResourceManager.GetString("strSafetyRouteConfirmComment1", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteConfirmComment2 {
            get {
                return ResourceManager.GetString("strSafetyRouteConfirmComment2", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteConfirmCommentDriver1 {
            get {
                return ResourceManager.GetString("strSafetyRouteConfirmCommentDriver1", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteConfirmCommentDriver2 {
            get {
                return ResourceManager.GetString("strSafetyRouteConfirmCommentDriver2", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteConfirmDestination {
            get {
                return ResourceManager.GetString("strSafetyRouteConfirmDestination", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteContact {
            get {
                return ResourceManager.GetString("strSafetyRouteContact", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteContactInfo1 {
            get {
                return ResourceManager.GetString("strSafetyRouteContactInfo1", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteContactInfo2 {
            get {
                return ResourceManager.GetString("strSafetyRouteContactInfo2", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteContactInfo3 {
            get {
                return ResourceManager.GetString("strSafetyRouteContactInfo3", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteContactInfo4 {
            get {
                return ResourceManager.GetString("strSafetyRouteContactInfo4", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteContactInfo5 {
            get {
                return ResourceManager.GetString("strSafetyRouteContactInfo5", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteContactInfo6 {
            get {
                return ResourceManager.GetString("strSafetyRouteContactInfo6", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteContactInfo7 {
            get {
                return ResourceManager.GetString("strSafetyRouteContactInfo7", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteContactMsg {
            get {
                return ResourceManager.GetString("strSafetyRouteContactMsg", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteContactsDesc {
            get {
                return ResourceManager.GetString("strSafetyRouteContactsDesc", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteContactTitle {
            get {
                return ResourceManager.GetString("strSafetyRouteContactTitle", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteCorfirmationDataDriver {
            get {
                return ResourceManager.GetString("strSafetyRouteCorfirmationDataDriver", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteCorfirmationDataOwner {
            get {
                return ResourceManager.GetString("strSafetyRouteCorfirmationDataOwner", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteCurrentLocation {
            get {
                return ResourceManager.GetString("strSafetyRouteCurrentLocation", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteDesc {
            get {
                return ResourceManager.GetString("strSafetyRouteDesc", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteDetailDestination {
            get {
                return ResourceManager.GetString("strSafetyRouteDetailDestination", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteDriverQuest {
            get {
                return ResourceManager.GetString("strSafetyRouteDriverQuest", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteId {
            get {
                return ResourceManager.GetString("strSafetyRouteId", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteMapTip {
            get {
                return ResourceManager.GetString("strSafetyRouteMapTip", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteNamesAndSurnames {
            get {
                return ResourceManager.GetString("strSafetyRouteNamesAndSurnames", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteNotifications {
            get {
                return ResourceManager.GetString("strSafetyRouteNotifications", resourceCulture);
            }
        }
        
        internal static string strSafetyRoutePassphrase {
            get {
                return ResourceManager.GetString("strSafetyRoutePassphrase", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteSafeWord {
            get {
                return ResourceManager.GetString("strSafetyRouteSafeWord", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteSafeWord1 {
            get {
                return ResourceManager.GetString("strSafetyRouteSafeWord1", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteSafeWord2 {
            get {
                return ResourceManager.GetString("strSafetyRouteSafeWord2", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteSafeWord3 {
            get {
                return ResourceManager.GetString("strSafetyRouteSafeWord3", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteSafeWord4 {
            get {
                return ResourceManager.GetString("strSafetyRouteSafeWord4", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteSaveWord {
            get {
                return ResourceManager.GetString("strSafetyRouteSaveWord", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteSecurityPhrase {
            get {
                return ResourceManager.GetString("strSafetyRouteSecurityPhrase", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteSecurityPhraseComment {
            get {
                return ResourceManager.GetString("strSafetyRouteSecurityPhraseComment", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteSelectVehicle {
            get {
                return ResourceManager.GetString("strSafetyRouteSelectVehicle", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteServiceDesc {
            get {
                return ResourceManager.GetString("strSafetyRouteServiceDesc", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteShowOnMap {
            get {
                return ResourceManager.GetString("strSafetyRouteShowOnMap", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteUnavailableMsg {
            get {
                return ResourceManager.GetString("strSafetyRouteUnavailableMsg", resourceCulture);
            }
        }
        
        internal static string strSafetyRouteUnavailableTitle {
            get {
                return ResourceManager.GetString("strSafetyRouteUnavailableTitle", resourceCulture);
            }
        }
        
        internal static string strSave {
            get {
                return ResourceManager.GetString("strSave", resourceCulture);
            }
        }
        
        internal static string strSaveError {
            get {
                return ResourceManager.GetString("strSaveError", resourceCulture);
            }
        }
        
        internal static string strSaveSuccessful {
            get {
                return ResourceManager.GetString("strSaveSuccessful", resourceCulture);
            }
        }
        
        internal static string strScheduleNotAllowed {
            get {
                return ResourceManager.GetString("strScheduleNotAllowed", resourceCulture);
            }
        }
        
        internal static string strSearchAddress {
            get {
                return ResourceManager.GetString("strSearchAddress", resourceCulture);
            }
        }
        
        internal static string strSearchCountry {
            get {
                return ResourceManager.GetString("strSearchCountry", resourceCulture);
            }
        }
        
        internal static string strSearchDestination {
            get {
                return ResourceManager.GetString("strSearchDestination", resourceCulture);
            }
        }
        
        internal static string strSearchVehicles {
            get {
                return ResourceManager.GetString("strSearchVehicles", resourceCulture);
            }
        }
        
        internal static string strSecurity {
            get {
                return ResourceManager.GetString("strSecurity", resourceCulture);
            }
        }
        
        internal static string strSelectCountry {
            get {
                return ResourceManager.GetString("strSelectCountry", resourceCulture);
            }
        }
        
        internal static string strSelected {
            get {
                return ResourceManager.GetString("strSelected", resourceCulture);
            }
        }
        
        internal static string strSetting {
            get {
                return ResourceManager.GetString("strSetting", resourceCulture);
            }
        }
        
        internal static string strShareLocation {
            get {
                return ResourceManager.GetString("strShareLocation", resourceCulture);
            }
        }
        
        internal static string strSignOut {
            get {
                return ResourceManager.GetString("strSignOut", resourceCulture);
            }
        }
        
        internal static string strSouthEast {
            get {
                return ResourceManager.GetString("strSouthEast", resourceCulture);
            }
        }
        
        internal static string strSouthward {
            get {
                return ResourceManager.GetString("strSouthward", resourceCulture);
            }
        }
        
        internal static string strSouthWest {
            get {
                return ResourceManager.GetString("strSouthWest", resourceCulture);
            }
        }
        
        internal static string strSpeed {
            get {
                return ResourceManager.GetString("strSpeed", resourceCulture);
            }
        }
        
        internal static string strSpeedingDescription {
            get {
                return ResourceManager.GetString("strSpeedingDescription", resourceCulture);
            }
        }
        
        internal static string strspeedingduracion {
            get {
                return ResourceManager.GetString("strspeedingduracion", resourceCulture);
            }
        }
        
        internal static string strspeedinglimite {
            get {
                return ResourceManager.GetString("strspeedinglimite", resourceCulture);
            }
        }
        
        internal static string strspeedingmargen {
            get {
                return ResourceManager.GetString("strspeedingmargen", resourceCulture);
            }
        }
        
        internal static string strSpeedingTitle {
            get {
                return ResourceManager.GetString("strSpeedingTitle", resourceCulture);
            }
        }
        
        internal static string strspeedingvelocidad {
            get {
                return ResourceManager.GetString("strspeedingvelocidad", resourceCulture);
            }
        }
        
        internal static string strSpeedLimit {
            get {
                return ResourceManager.GetString("strSpeedLimit", resourceCulture);
            }
        }
        
        internal static string strSRActivationTipBody {
            get {
                return ResourceManager.GetString("strSRActivationTipBody", resourceCulture);
            }
        }
        
        internal static string strSRActivationTipTitle {
            get {
                return ResourceManager.GetString("strSRActivationTipTitle", resourceCulture);
            }
        }
        
        internal static string strSRAdvancedSettings {
            get {
                return ResourceManager.GetString("strSRAdvancedSettings", resourceCulture);
            }
        }
        
        internal static string strStartDirection {
            get {
                return ResourceManager.GetString("strStartDirection", resourceCulture);
            }
        }
        
        internal static string strStartPoint {
            get {
                return ResourceManager.GetString("strStartPoint", resourceCulture);
            }
        }
        
        internal static string strStateArrivedLocation {
            get {
                return ResourceManager.GetString("strStateArrivedLocation", resourceCulture);
            }
        }
        
        internal static string strStateAssigned {
            get {
                return ResourceManager.GetString("strStateAssigned", resourceCulture);
            }
        }
        
        internal static string strStateFalseDescription {
            get {
                return ResourceManager.GetString("strStateFalseDescription", resourceCulture);
            }
        }
        
        internal static string strStateInvoice {
            get {
                return ResourceManager.GetString("strStateInvoice", resourceCulture);
            }
        }
        
        internal static string strStateInvoicePending {
            get {
                return ResourceManager.GetString("strStateInvoicePending", resourceCulture);
            }
        }
        
        internal static string strStateInvoiceToPay {
            get {
                return ResourceManager.GetString("strStateInvoiceToPay", resourceCulture);
            }
        }
        
        internal static string strStateOnRoute {
            get {
                return ResourceManager.GetString("strStateOnRoute", resourceCulture);
            }
        }
        
        internal static string strStateRouteAssigned {
            get {
                return ResourceManager.GetString("strStateRouteAssigned", resourceCulture);
            }
        }
        
        internal static string strStates {
            get {
                return ResourceManager.GetString("strStates", resourceCulture);
            }
        }
        
        internal static string strStateTrueDescription {
            get {
                return ResourceManager.GetString("strStateTrueDescription", resourceCulture);
            }
        }
        
        internal static string strStopDescription {
            get {
                return ResourceManager.GetString("strStopDescription", resourceCulture);
            }
        }
        
        internal static string strStopDuration {
            get {
                return ResourceManager.GetString("strStopDuration", resourceCulture);
            }
        }
        
        internal static string strStopped {
            get {
                return ResourceManager.GetString("strStopped", resourceCulture);
            }
        }
        
        internal static string strStoppedSamePlace {
            get {
                return ResourceManager.GetString("strStoppedSamePlace", resourceCulture);
            }
        }
        
        internal static string strStoppedTotal {
            get {
                return ResourceManager.GetString("strStoppedTotal", resourceCulture);
            }
        }
        
        internal static string strStopTitle {
            get {
                return ResourceManager.GetString("strStopTitle", resourceCulture);
            }
        }
        
        internal static string strSubtotal {
            get {
                return ResourceManager.GetString("strSubtotal", resourceCulture);
            }
        }
        
        internal static string strSuspensionDate {
            get {
                return ResourceManager.GetString("strSuspensionDate", resourceCulture);
            }
        }
        
        internal static string strTemperature {
            get {
                return ResourceManager.GetString("strTemperature", resourceCulture);
            }
        }
        
        internal static string strThanks {
            get {
                return ResourceManager.GetString("strThanks", resourceCulture);
            }
        }
        
        internal static string strThanksMsg {
            get {
                return ResourceManager.GetString("strThanksMsg", resourceCulture);
            }
        }
        
        internal static string strThereNotInformacion {
            get {
                return ResourceManager.GetString("strThereNotInformacion", resourceCulture);
            }
        }
        
        internal static string strTheVehicle {
            get {
                return ResourceManager.GetString("strTheVehicle", resourceCulture);
            }
        }
        
        internal static string strTimeLastEvent {
            get {
                return ResourceManager.GetString("strTimeLastEvent", resourceCulture);
            }
        }
        
        internal static string strTimeRoute {
            get {
                return ResourceManager.GetString("strTimeRoute", resourceCulture);
            }
        }
        
        internal static string strTimeZone {
            get {
                return ResourceManager.GetString("strTimeZone", resourceCulture);
            }
        }
        
        internal static string strTitleContract {
            get {
                return ResourceManager.GetString("strTitleContract", resourceCulture);
            }
        }
        
        internal static string strTitleError {
            get {
                return ResourceManager.GetString("strTitleError", resourceCulture);
            }
        }
        
        internal static string strTitleErrorLoadAlarm {
            get {
                return ResourceManager.GetString("strTitleErrorLoadAlarm", resourceCulture);
            }
        }
        
        internal static string strTitleFinishRoute {
            get {
                return ResourceManager.GetString("strTitleFinishRoute", resourceCulture);
            }
        }
        
        internal static string strTitleMessageReintentSatellite {
            get {
                return ResourceManager.GetString("strTitleMessageReintentSatellite", resourceCulture);
            }
        }
        
        internal static string strTitleMessageReintentTurnOffSatellite {
            get {
                return ResourceManager.GetString("strTitleMessageReintentTurnOffSatellite", resourceCulture);
            }
        }
        
        internal static string strTitleMessageSettingsNotify {
            get {
                return ResourceManager.GetString("strTitleMessageSettingsNotify", resourceCulture);
            }
        }
        
        internal static string strTitleNotifyEmegencyContact {
            get {
                return ResourceManager.GetString("strTitleNotifyEmegencyContact", resourceCulture);
            }
        }
        
        internal static string strTitlePlaceToPayPage {
            get {
                return ResourceManager.GetString("strTitlePlaceToPayPage", resourceCulture);
            }
        }
        
        internal static string strTitlePopUpAlarm {
            get {
                return ResourceManager.GetString("strTitlePopUpAlarm", resourceCulture);
            }
        }
        
        internal static string strTitleRangeDate {
            get {
                return ResourceManager.GetString("strTitleRangeDate", resourceCulture);
            }
        }
        
        internal static string strTitleWithoutFinishRoutes {
            get {
                return ResourceManager.GetString("strTitleWithoutFinishRoutes", resourceCulture);
            }
        }
        
        internal static string strTo {
            get {
                return ResourceManager.GetString("strTo", resourceCulture);
            }
        }
        
        internal static string strToday {
            get {
                return ResourceManager.GetString("strToday", resourceCulture);
            }
        }
        
        internal static string strTotal {
            get {
                return ResourceManager.GetString("strTotal", resourceCulture);
            }
        }
        
        internal static string strTotalInvoices {
            get {
                return ResourceManager.GetString("strTotalInvoices", resourceCulture);
            }
        }
        
        internal static string strTotalRoute {
            get {
                return ResourceManager.GetString("strTotalRoute", resourceCulture);
            }
        }
        
        internal static string strTryAgain {
            get {
                return ResourceManager.GetString("strTryAgain", resourceCulture);
            }
        }
        
        internal static string strTurningOffDescription {
            get {
                return ResourceManager.GetString("strTurningOffDescription", resourceCulture);
            }
        }
        
        internal static string strTurningOnDescription {
            get {
                return ResourceManager.GetString("strTurningOnDescription", resourceCulture);
            }
        }
        
        internal static string strTurningOnVehicle {
            get {
                return ResourceManager.GetString("strTurningOnVehicle", resourceCulture);
            }
        }
        
        internal static string strTurnOff {
            get {
                return ResourceManager.GetString("strTurnOff", resourceCulture);
            }
        }
        
        internal static string strTurnOn {
            get {
                return ResourceManager.GetString("strTurnOn", resourceCulture);
            }
        }
        
        internal static string strUnitedStates {
            get {
                return ResourceManager.GetString("strUnitedStates", resourceCulture);
            }
        }
        
        internal static string strUnitMeasure {
            get {
                return ResourceManager.GetString("strUnitMeasure", resourceCulture);
            }
        }
        
        internal static string strUnusualStopDescription {
            get {
                return ResourceManager.GetString("strUnusualStopDescription", resourceCulture);
            }
        }
        
        internal static string strUnusualStopTitle {
            get {
                return ResourceManager.GetString("strUnusualStopTitle", resourceCulture);
            }
        }
        
        internal static string strunusualtime {
            get {
                return ResourceManager.GetString("strunusualtime", resourceCulture);
            }
        }
        
        internal static string strUpdate {
            get {
                return ResourceManager.GetString("strUpdate", resourceCulture);
            }
        }
        
        internal static string strUseCallPhone {
            get {
                return ResourceManager.GetString("strUseCallPhone", resourceCulture);
            }
        }
        
        internal static string strUserChangeState {
            get {
                return ResourceManager.GetString("strUserChangeState", resourceCulture);
            }
        }
        
        internal static string strUserContacts {
            get {
                return ResourceManager.GetString("strUserContacts", resourceCulture);
            }
        }
        
        internal static string strUsername {
            get {
                return ResourceManager.GetString("strUsername", resourceCulture);
            }
        }
        
        internal static string strUseWhatsApp {
            get {
                return ResourceManager.GetString("strUseWhatsApp", resourceCulture);
            }
        }
        
        internal static string strVechicleDirection {
            get {
                return ResourceManager.GetString("strVechicleDirection", resourceCulture);
            }
        }
        
        internal static string strVehicle {
            get {
                return ResourceManager.GetString("strVehicle", resourceCulture);
            }
        }
        
        internal static string strVehicles {
            get {
                return ResourceManager.GetString("strVehicles", resourceCulture);
            }
        }
        
        internal static string strVersion {
            get {
                return ResourceManager.GetString("strVersion", resourceCulture);
            }
        }
        
        internal static string strView {
            get {
                return ResourceManager.GetString("strView", resourceCulture);
            }
        }
        
        internal static string strVisitOurSite {
            get {
                return ResourceManager.GetString("strVisitOurSite", resourceCulture);
            }
        }
        
        internal static string strVisitOurSocialNetworks {
            get {
                return ResourceManager.GetString("strVisitOurSocialNetworks", resourceCulture);
            }
        }
        
        internal static string strWeek {
            get {
                return ResourceManager.GetString("strWeek", resourceCulture);
            }
        }
        
        internal static string strWeeks {
            get {
                return ResourceManager.GetString("strWeeks", resourceCulture);
            }
        }
        
        internal static string strWelcome {
            get {
                return ResourceManager.GetString("strWelcome", resourceCulture);
            }
        }
        
        internal static string strWest {
            get {
                return ResourceManager.GetString("strWest", resourceCulture);
            }
        }
        
        internal static string strWhatsappTip {
            get {
                return ResourceManager.GetString("strWhatsappTip", resourceCulture);
            }
        }
        
        internal static string strWhereItGoes {
            get {
                return ResourceManager.GetString("strWhereItGoes", resourceCulture);
            }
        }
        
        internal static string strWithOutAlerts {
            get {
                return ResourceManager.GetString("strWithOutAlerts", resourceCulture);
            }
        }
        
        internal static string strWithOutAlertsDescription {
            get {
                return ResourceManager.GetString("strWithOutAlertsDescription", resourceCulture);
            }
        }
        
        internal static string strWithOutAlertsTitle {
            get {
                return ResourceManager.GetString("strWithOutAlertsTitle", resourceCulture);
            }
        }
        
        internal static string strWithOutGroupsDescription {
            get {
                return ResourceManager.GetString("strWithOutGroupsDescription", resourceCulture);
            }
        }
        
        internal static string strWithOutGroupsTitle {
            get {
                return ResourceManager.GetString("strWithOutGroupsTitle", resourceCulture);
            }
        }
        
        internal static string strWithOutInvoices {
            get {
                return ResourceManager.GetString("strWithOutInvoices", resourceCulture);
            }
        }
        
        internal static string strWithOutResultsDescription {
            get {
                return ResourceManager.GetString("strWithOutResultsDescription", resourceCulture);
            }
        }
        
        internal static string strWithOutResultsTitle {
            get {
                return ResourceManager.GetString("strWithOutResultsTitle", resourceCulture);
            }
        }
        
        internal static string strWithOutService {
            get {
                return ResourceManager.GetString("strWithOutService", resourceCulture);
            }
        }
        
        internal static string strWithOutVehiclesDescription {
            get {
                return ResourceManager.GetString("strWithOutVehiclesDescription", resourceCulture);
            }
        }
        
        internal static string strWithOutVehiclesTitle {
            get {
                return ResourceManager.GetString("strWithOutVehiclesTitle", resourceCulture);
            }
        }
        
        internal static string strYes {
            get {
                return ResourceManager.GetString("strYes", resourceCulture);
            }
        }
        
        internal static string strYES2 {
            get {
                return ResourceManager.GetString("strYES2", resourceCulture);
            }
        }
        
        internal static string strYesterday {
            get {
                return ResourceManager.GetString("strYesterday", resourceCulture);
            }
        }
    }
}
