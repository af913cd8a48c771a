/*
 * Exposes the localized strings embedded under the base name Tallafen.Properties.Resources as
 * static string properties. Each property getter passes a key identical to its own name, plus the
 * shared culture field, to one ResourceManager. The ResourceManager property creates that manager
 * on first use and keeps it in a static field. Setting Culture changes the culture for every later
 * lookup through this class on any thread; leaving it null makes each lookup use the calling
 * thread's CurrentUICulture. No call order is required, and strings are not cached here, so every
 * property read is a fresh lookup.
 */
namespace Tallafen.Properties {
    ///<summary>
    ///  一个强类型的资源类，用于查找本地化的字符串等。
    ///</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        /// <summary>
        /// Holds the cached manager; it is null until the ResourceManager getter first runs, then
        /// shared by every caller because the field is static.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Passed as the culture argument of every GetString call below. It stays null until
        /// Culture is assigned, and a null culture makes ResourceManager use the current thread's
        /// CurrentUICulture at the moment of each lookup. Two threads with different UI cultures
        /// can therefore get different text for the same key.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Every member is static, so an instance would carry no state. Being internal, the
        /// constructor cannot be called from outside this assembly, and all lookups go through the
        /// static members.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        ///<summary>
        ///  返回此类使用的缓存的 ResourceManager 实例。
        ///</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            // Creates the manager lazily on first access, so merely loading the type does not
            // build it.
            get {
                // No lock guards this check. Two threads arriving together may each build a
                // manager, and the later assignment replaces the earlier one. Both are built from
                // the same base name and assembly, so their lookups return the same strings.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must equal the manifest name of the embedded .resources data.
                    // A wrong name does not throw here; the first GetString call throws
                    // MissingManifestResourceException when no neutral resources can be found.
                    // typeof(Resources).Assembly ties lookups to this assembly and its satellite
                    // assemblies.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Tallafen.Properties.Resources", typeof(Resources).Assembly);
                    // Stored once; every later read of the property returns this same instance
                    // until the process ends.
                    resourceMan = temp;
                }
                // ResourceManager caches each ResourceSet it loads per culture, so repeated
                // GetString calls for the same culture do not reload the resource data.
                return resourceMan;
            }
        }
        
        ///<summary>
        ///  使用此强类型资源类，为所有资源查找
        ///  重写当前线程的 CurrentUICulture 属性。
        ///</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                // Returns null until a value is assigned, which means no override is in effect and
                // lookups follow the thread's UI culture.
                return resourceCulture;
            }
            set {
                // The assignment is static and process-wide. After setting en-US, for example, a
                // lookup tries en-US, then en, then the neutral resources in the main assembly,
                // whichever thread reads the property. Assigning null restores per-thread
                // CurrentUICulture. Strings callers already hold are not refreshed.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Every string property below follows this pattern: the literal key equals the property
        /// name, and the culture argument is resourceCulture. Whichever property is read first
        /// anywhere in the program causes the manager to be created through the ResourceManager
        /// getter.
        /// </summary>
        internal static string AskDelAll {
            get {
                // Returns null if no resource named AskDelAll exists in the chosen culture or any
                // fallback culture. A caller that concatenates the result gets no text for it,
                // while one that calls a method on it throws NullReferenceException.
                return ResourceManager.GetString("AskDelAll", resourceCulture);
            }
        }
        
        internal static string AskOverwrite {
            get {
                return ResourceManager.GetString("AskOverwrite", resourceCulture);
            }
        }
        
        internal static string AskUpChoice {
            // Keys match case-sensitively because IgnoreCase stays at its default of false, so the
            // .resx entry must be spelled exactly AskUpChoice.
            get {
                return ResourceManager.GetString("AskUpChoice", resourceCulture);
            }
        }
        
        internal static string AskUpgrade {
            get {
                return ResourceManager.GetString("AskUpgrade", resourceCulture);
            }
        }
        
        internal static string BagEnd {
            // Nothing caches the returned string in this class. Reading BagEnd twice performs two
            // lookups, and if Culture changes between the reads, the two results can differ.
            get {
                return ResourceManager.GetString("BagEnd", resourceCulture);
            }
        }
        
        internal static string BagError {
            // If the value stored under BagError is not a string, GetString throws
            // InvalidOperationException instead of returning it.
            get {
                return ResourceManager.GetString("BagError", resourceCulture);
            }
        }
        
        internal static string BagInfo {
            get {
                return ResourceManager.GetString("BagInfo", resourceCulture);
            }
        }
        
        internal static string BagStart {
            get {
                return ResourceManager.GetString("BagStart", resourceCulture);
            }
        }
        
        internal static string BlueClosing {
            // Declaration order has no effect on lookup, because each getter names its key
            // directly. Adding a property needs a matching entry in the resource file, or its
            // getter returns null.
            get {
                return ResourceManager.GetString("BlueClosing", resourceCulture);
            }
        }
        
        internal static string BlueDisconnect {
            get {
                return ResourceManager.GetString("BlueDisconnect", resourceCulture);
            }
        }
        
        internal static string BlueOpen {
            get {
                return ResourceManager.GetString("BlueOpen", resourceCulture);
            }
        }
        
        internal static string BlueOpenError {
            // Like every getter here, this one never throws for a missing key. It returns null, so
            // a missing translation shows up as absent text rather than an exception.
            get {
                return ResourceManager.GetString("BlueOpenError", resourceCulture);
            }
        }
        
        internal static string BlueReceiveError {
            get {
                return ResourceManager.GetString("BlueReceiveError", resourceCulture);
            }
        }
        
        internal static string DataClear {
            // DataClear and DataClearing are separate keys. Lookup compares whole names and never
            // prefixes, so either entry can exist without the other.
            get {
                return ResourceManager.GetString("DataClear", resourceCulture);
            }
        }
        
        internal static string DataClearing {
            get {
                return ResourceManager.GetString("DataClearing", resourceCulture);
            }
        }
        
        internal static string DataDelall {
            // The key is DataDelall, distinct from DataDeletedall further down. Renaming either
            // property or resource entry without the other makes that getter return null.
            get {
                return ResourceManager.GetString("DataDelall", resourceCulture);
            }
        }
        
        internal static string DataDelallBag {
            // DataDelallBag, DataDelallComeIn, DataDelallError, DataDelallGiveout, DataDelallSend
            // and DataDelallSign are six independent entries; a satellite culture may supply some
            // of them and fall back to the neutral text for the rest.
            get {
                return ResourceManager.GetString("DataDelallBag", resourceCulture);
            }
        }
        
        internal static string DataDelallComeIn {
            get {
                return ResourceManager.GetString("DataDelallComeIn", resourceCulture);
            }
        }
        
        internal static string DataDelallError {
            get {
                return ResourceManager.GetString("DataDelallError", resourceCulture);
            }
        }
        
        internal static string DataDelallGiveout {
            get {
                return ResourceManager.GetString("DataDelallGiveout", resourceCulture);
            }
        }
        
        internal static string DataDelallSend {
            get {
                return ResourceManager.GetString("DataDelallSend", resourceCulture);
            }
        }
        
        internal static string DataDelallSign {
            get {
                return ResourceManager.GetString("DataDelallSign", resourceCulture);
            }
        }
        
        internal static string DataDelete {
            get {
                return ResourceManager.GetString("DataDelete", resourceCulture);
            }
        }
        
        internal static string DataDeleteBag {
            // A lookup for DataDeleteBag in a culture lacking that key falls back through the
            // parent chain key by key, not file by file.
            get {
                return ResourceManager.GetString("DataDeleteBag", resourceCulture);
            }
        }
        
        internal static string DataDeletedall {
            // The key is spelled DataDeletedall with a lower-case a, and the case-sensitive match
            // requires the resource entry to use the same casing.
            get {
                return ResourceManager.GetString("DataDeletedall", resourceCulture);
            }
        }
        
        internal static string DataDeletedComeIn {
            get {
                return ResourceManager.GetString("DataDeletedComeIn", resourceCulture);
            }
        }
        
        internal static string DataDeletedError {
            get {
                return ResourceManager.GetString("DataDeletedError", resourceCulture);
            }
        }
        
        internal static string DataDeletedGiveout {
            get {
                return ResourceManager.GetString("DataDeletedGiveout", resourceCulture);
            }
        }
        
        internal static string DataDeletedSend {
            get {
                return ResourceManager.GetString("DataDeletedSend", resourceCulture);
            }
        }
        
        internal static string DataDeletedSign {
            get {
                return ResourceManager.GetString("DataDeletedSign", resourceCulture);
            }
        }
        
        internal static string DataUp {
            // DataUp and DataUping are looked up independently, each with the same resourceCulture
            // value current at the time of the read.
            get {
                return ResourceManager.GetString("DataUp", resourceCulture);
            }
        }
        
        internal static string DataUping {
            get {
                return ResourceManager.GetString("DataUping", resourceCulture);
            }
        }
        
        internal static string DeletedOrderNo {
            // DeletedOrderNo and DelOrderNoAsk differ only in their literal keys; both follow the
            // same null-on-missing rule.
            get {
                return ResourceManager.GetString("DeletedOrderNo", resourceCulture);
            }
        }
        
        internal static string DelOrderNoAsk {
            get {
                return ResourceManager.GetString("DelOrderNoAsk", resourceCulture);
            }
        }
        
        internal static string Exiting {
            // Exiting is read through the same cached manager, so reading it late in the program
            // does not create a new ResourceManager.
            get {
                return ResourceManager.GetString("Exiting", resourceCulture);
            }
        }
        
        internal static string TallafenQuering {
            // These Tallafen keys sit between Exiting and GiveoutMsg rather than in alphabetical
            // position; as with every property, position does not matter to lookup.
            get {
                return ResourceManager.GetString("TallafenQuering", resourceCulture);
            }
        }
        
        internal static string TallafenQuery {
            get {
                return ResourceManager.GetString("TallafenQuery", resourceCulture);
            }
        }
        
        internal static string TallafenQueryError {
            // TallafenQueryError and TallafenQuery are distinct keys; the longer name is not
            // resolved through the shorter one.
            get {
                return ResourceManager.GetString("TallafenQueryError", resourceCulture);
            }
        }
        
        internal static string TallafenWrong {
            get {
                return ResourceManager.GetString("TallafenWrong", resourceCulture);
            }
        }
        
        internal static string GiveoutMsg {
            // GiveoutMsg resolves through resourceCulture like the others; with Culture left null,
            // the thread's UI culture decides which translation is returned.
            get {
                return ResourceManager.GetString("GiveoutMsg", resourceCulture);
            }
        }
        
        internal static string InputMethod {
            get {
                return ResourceManager.GetString("InputMethod", resourceCulture);
            }
        }
        
        internal static string LastStatus {
            get {
                return ResourceManager.GetString("LastStatus", resourceCulture);
            }
        }
        
        internal static string MainChildOnly {
            // MainChildOnly and MainOrderNo are plain lookups; the getters pass the text through
            // without formatting or trimming.
            get {
                return ResourceManager.GetString("MainChildOnly", resourceCulture);
            }
        }
        
        internal static string MainOrderNo {
            get {
                return ResourceManager.GetString("MainOrderNo", resourceCulture);
            }
        }
        
        internal static string Menu {
            get {
                return ResourceManager.GetString("Menu", resourceCulture);
            }
        }
        
        internal static string MsgBasicDown {
            get {
                return ResourceManager.GetString("MsgBasicDown", resourceCulture);
            }
        }
        
        internal static string MsgDownItem {
            get {
                return ResourceManager.GetString("MsgDownItem", resourceCulture);
            }
        }
        
        internal static string MsgID {
            // Keys like MsgID keep their exact casing in the literal; the case-sensitive lookup
            // would not find an entry spelled msgid.
            get {
                return ResourceManager.GetString("MsgID", resourceCulture);
            }
        }
        
        internal static string MsgLoginError {
            get {
                return ResourceManager.GetString("MsgLoginError", resourceCulture);
            }
        }
        
        internal static string MsgName {
            get {
                return ResourceManager.GetString("MsgName", resourceCulture);
            }
        }
        
        internal static string NetChecking {
            get {
                return ResourceManager.GetString("NetChecking", resourceCulture);
            }
        }
        
        internal static string NetConnect {
            get {
                return ResourceManager.GetString("NetConnect", resourceCulture);
            }
        }
        
        internal static string NetstaionQueryError {
            // The literal NetstaionQueryError decides which entry is read. It matches the property
            // name letter for letter, as every getter's literal does.
            get {
                return ResourceManager.GetString("NetstaionQueryError", resourceCulture);
            }
        }
        
        internal static string NetstationID {
            get {
                return ResourceManager.GetString("NetstationID", resourceCulture);
            }
        }
        
        internal static string NetstationIsnoEmpty {
            // NetstationIsnoEmpty is one of several keys for emptiness messages in this class,
            // alongside OrderNoisNotEmpty, SalerNoisnotEmpty and SignisnotEmpty, each with its own
            // casing that must match the resource file.
            get {
                return ResourceManager.GetString("NetstationIsnoEmpty", resourceCulture);
            }
        }
        
        internal static string NetstationName {
            get {
                return ResourceManager.GetString("NetstationName", resourceCulture);
            }
        }
        
        internal static string NetstationNext {
            get {
                return ResourceManager.GetString("NetstationNext", resourceCulture);
            }
        }
        
        internal static string NetstationNotExist {
            get {
                return ResourceManager.GetString("NetstationNotExist", resourceCulture);
            }
        }
        
        internal static string No {
            // Short keys such as No, Right and Wrong are looked up exactly like long ones; their
            // brevity gives them no special handling.
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        internal static string OrderAddError {
            get {
                return ResourceManager.GetString("OrderAddError", resourceCulture);
            }
        }
        
        internal static string Ordergeted {
            // Ordergeted keeps its lower-case g; a resource entry named OrderGeted would not be
            // found by this getter.
            get {
                return ResourceManager.GetString("Ordergeted", resourceCulture);
            }
        }
        
        internal static string OrderNo {
            get {
                return ResourceManager.GetString("OrderNo", resourceCulture);
            }
        }
        
        internal static string OrderNoExist {
            get {
                return ResourceManager.GetString("OrderNoExist", resourceCulture);
            }
        }
        
        internal static string OrderNoisNotEmpty {
            get {
                return ResourceManager.GetString("OrderNoisNotEmpty", resourceCulture);
            }
        }
        
        internal static string Ordernoserach {
            // Ordernoserach is its own key and unrelated to OrderNo or QueryOrderNo; lookup never
            // matches part of a name.
            get {
                return ResourceManager.GetString("Ordernoserach", resourceCulture);
            }
        }
        
        internal static string OrderValidError {
            get {
                return ResourceManager.GetString("OrderValidError", resourceCulture);
            }
        }
        
        internal static string Pwd2Fail {
            // Pwd2Fail, PwdChgFail, PwdChgOK and PwdEmpty each read a separate entry, so a culture
            // can override any subset of them.
            get {
                return ResourceManager.GetString("Pwd2Fail", resourceCulture);
            }
        }
        
        internal static string PwdChgFail {
            get {
                return ResourceManager.GetString("PwdChgFail", resourceCulture);
            }
        }
        
        internal static string PwdChgOK {
            get {
                return ResourceManager.GetString("PwdChgOK", resourceCulture);
            }
        }
        
        internal static string PwdEmpty {
            get {
                return ResourceManager.GetString("PwdEmpty", resourceCulture);
            }
        }
        
        internal static string QDownAsk {
            // QDownAsk is resolved at the time of the read, so changing Culture before this getter
            // runs changes the text it returns.
            get {
                return ResourceManager.GetString("QDownAsk", resourceCulture);
            }
        }
        
        internal static string Querying {
            get {
                return ResourceManager.GetString("Querying", resourceCulture);
            }
        }
        
        internal static string QueryOrder {
            get {
                return ResourceManager.GetString("QueryOrder", resourceCulture);
            }
        }
        
        internal static string QueryOrderNo {
            get {
                return ResourceManager.GetString("QueryOrderNo", resourceCulture);
            }
        }
        
        internal static string ReasonLoadError {
            get {
                return ResourceManager.GetString("ReasonLoadError", resourceCulture);
            }
        }
        
        internal static string RecordNew {
            // RecordNew and RecordOld read two separate entries; neither is derived from the
            // other.
            get {
                return ResourceManager.GetString("RecordNew", resourceCulture);
            }
        }
        
        internal static string RecordOld {
            get {
                return ResourceManager.GetString("RecordOld", resourceCulture);
            }
        }
        
        internal static string RegisterFail {
            get {
                return ResourceManager.GetString("RegisterFail", resourceCulture);
            }
        }
        
        internal static string Right {
            get {
                return ResourceManager.GetString("Right", resourceCulture);
            }
        }
        
        internal static string SalerChoice {
            // The Saler keys share a prefix only by name; each getter looks up its own whole key.
            get {
                return ResourceManager.GetString("SalerChoice", resourceCulture);
            }
        }
        
        internal static string SalerNoisnotEmpty {
            get {
                return ResourceManager.GetString("SalerNoisnotEmpty", resourceCulture);
            }
        }
        
        internal static string SalerNotExist {
            get {
                return ResourceManager.GetString("SalerNotExist", resourceCulture);
            }
        }
        
        internal static string SalerQueryFail {
            get {
                return ResourceManager.GetString("SalerQueryFail", resourceCulture);
            }
        }
        
        internal static string ScanBag {
            // ScanBag, ScanComeIn, ScanGiveout, ScanSend and ScanSign parallel the TDel and
            // DataDelall key families by suffix, but each is still an independent lookup.
            get {
                return ResourceManager.GetString("ScanBag", resourceCulture);
            }
        }
        
        internal static string ScanComeIn {
            get {
                return ResourceManager.GetString("ScanComeIn", resourceCulture);
            }
        }
        
        internal static string ScanGiveout {
            get {
                return ResourceManager.GetString("ScanGiveout", resourceCulture);
            }
        }
        
        internal static string ScanInfo {
            get {
                return ResourceManager.GetString("ScanInfo", resourceCulture);
            }
        }
        
        internal static string Scanned {
            // Scanned and ScanNetstation are separate entries, and neither is looked up through a
            // shared prefix.
            get {
                return ResourceManager.GetString("Scanned", resourceCulture);
            }
        }
        
        internal static string ScanNetstation {
            get {
                return ResourceManager.GetString("ScanNetstation", resourceCulture);
            }
        }
        
        internal static string ScanSend {
            get {
                return ResourceManager.GetString("ScanSend", resourceCulture);
            }
        }
        
        internal static string ScanSign {
            get {
                return ResourceManager.GetString("ScanSign", resourceCulture);
            }
        }
        
        internal static string ScanWrong {
            get {
                return ResourceManager.GetString("ScanWrong", resourceCulture);
            }
        }
        
        internal static string SignisnotEmpty {
            get {
                return ResourceManager.GetString("SignisnotEmpty", resourceCulture);
            }
        }
        
        internal static string SoftUpgrade {
            // SoftUpgrade goes through the same cached manager as AskUpgrade; the two keys are
            // unrelated as far as lookup is concerned.
            get {
                return ResourceManager.GetString("SoftUpgrade", resourceCulture);
            }
        }
        
        internal static string StationSaveFail {
            // StationSaveFail and StationSaveOK are independent entries and may come from
            // different cultures in the fallback chain.
            get {
                return ResourceManager.GetString("StationSaveFail", resourceCulture);
            }
        }
        
        internal static string StationSaveOK {
            get {
                return ResourceManager.GetString("StationSaveOK", resourceCulture);
            }
        }
        
        internal static string SysInfo {
            get {
                return ResourceManager.GetString("SysInfo", resourceCulture);
            }
        }
        
        internal static string TDelBag {
            // TDelBag through TDelWrong are six separate keys; a missing one returns null without
            // affecting the others.
            get {
                return ResourceManager.GetString("TDelBag", resourceCulture);
            }
        }
        
        internal static string TDelComeIn {
            get {
                return ResourceManager.GetString("TDelComeIn", resourceCulture);
            }
        }
        
        internal static string TDelGiveOut {
            get {
                return ResourceManager.GetString("TDelGiveOut", resourceCulture);
            }
        }
        
        internal static string TDelSend {
            get {
                return ResourceManager.GetString("TDelSend", resourceCulture);
            }
        }
        
        internal static string TDelSignIn {
            get {
                return ResourceManager.GetString("TDelSignIn", resourceCulture);
            }
        }
        
        internal static string TDelWrong {
            get {
                return ResourceManager.GetString("TDelWrong", resourceCulture);
            }
        }
        
        internal static string TimeCfgFail {
            // TimeCfgFail and TipCfgTime differ in both prefix and word order, and each getter
            // names its own key literally.
            get {
                return ResourceManager.GetString("TimeCfgFail", resourceCulture);
            }
        }
        
        internal static string TipCfgTime {
            // The Tip properties are the largest key family here; every one of them uses
            // resourceCulture, so setting Culture switches them all at once.
            get {
                return ResourceManager.GetString("TipCfgTime", resourceCulture);
            }
        }
        
        internal static string TipClose {
            get {
                return ResourceManager.GetString("TipClose", resourceCulture);
            }
        }
        
        internal static string TipConf {
            get {
                return ResourceManager.GetString("TipConf", resourceCulture);
            }
        }
        
        internal static string TipConfPwd {
            get {
                return ResourceManager.GetString("TipConfPwd", resourceCulture);
            }
        }
        
        internal static string TipDel {
            get {
                return ResourceManager.GetString("TipDel", resourceCulture);
            }
        }
        
        internal static string TipDown {
            get {
                return ResourceManager.GetString("TipDown", resourceCulture);
            }
        }
        
        internal static string TipError {
            get {
                return ResourceManager.GetString("TipError", resourceCulture);
            }
        }
        
        internal static string TipExit {
            get {
                return ResourceManager.GetString("TipExit", resourceCulture);
            }
        }
        
        internal static string TipFail {
            get {
                return ResourceManager.GetString("TipFail", resourceCulture);
            }
        }
        
        internal static string TipInfo {
            get {
                return ResourceManager.GetString("TipInfo", resourceCulture);
            }
        }
        
        internal static string TipInit {
            get {
                return ResourceManager.GetString("TipInit", resourceCulture);
            }
        }
        
        internal static string TipLogin {
            get {
                return ResourceManager.GetString("TipLogin", resourceCulture);
            }
        }
        
        internal static string TipPwdChg {
            get {
                return ResourceManager.GetString("TipPwdChg", resourceCulture);
            }
        }
        
        internal static string TipRepeat {
            get {
                return ResourceManager.GetString("TipRepeat", resourceCulture);
            }
        }
        
        internal static string TipSeller {
            get {
                return ResourceManager.GetString("TipSeller", resourceCulture);
            }
        }
        
        internal static string TipSend {
            get {
                return ResourceManager.GetString("TipSend", resourceCulture);
            }
        }
        
        internal static string TipServerURL {
            get {
                return ResourceManager.GetString("TipServerURL", resourceCulture);
            }
        }
        
        internal static string TipSign {
            get {
                return ResourceManager.GetString("TipSign", resourceCulture);
            }
        }
        
        internal static string Tipsysconf {
            // Tipsysconf keeps its lower-case s; the case-sensitive lookup would not match an
            // entry named TipSysConf.
            get {
                return ResourceManager.GetString("Tipsysconf", resourceCulture);
            }
        }
        
        internal static string TitleDataDown {
            // TitleDataDown follows the same rule: if the resource holds a non-string value under
            // this key, GetString throws InvalidOperationException.
            get {
                return ResourceManager.GetString("TitleDataDown", resourceCulture);
            }
        }
        
        internal static string Uped {
            get {
                return ResourceManager.GetString("Uped", resourceCulture);
            }
        }
        
        internal static string Upno {
            // Upno and UpNochoice differ in casing and suffix, and each must match its resource
            // entry exactly.
            get {
                return ResourceManager.GetString("Upno", resourceCulture);
            }
        }
        
        internal static string UpNochoice {
            get {
                return ResourceManager.GetString("UpNochoice", resourceCulture);
            }
        }
        
        internal static string UserEmpty {
            // UserEmpty returns null if absent from every culture in the fallback chain, like
            // every other getter here.
            get {
                return ResourceManager.GetString("UserEmpty", resourceCulture);
            }
        }
        
        internal static string WayBillInfo {
            get {
                return ResourceManager.GetString("WayBillInfo", resourceCulture);
            }
        }
        
        internal static string WebUpError {
            get {
                return ResourceManager.GetString("WebUpError", resourceCulture);
            }
        }
        
        internal static string WebUptime {
            // WebUptime and WebUptimeEmpty are distinct keys; the shorter name is never used as a
            // fallback for the longer one.
            get {
                return ResourceManager.GetString("WebUptime", resourceCulture);
            }
        }
        
        internal static string WebUptimeEmpty {
            get {
                return ResourceManager.GetString("WebUptimeEmpty", resourceCulture);
            }
        }
        
        internal static string Wrong {
            // Wrong is the last property; adding a new one follows the same pattern, with a
            // literal key that matches the resource entry exactly.
            get {
                return ResourceManager.GetString("Wrong", resourceCulture);
            }
        }
    }
}
