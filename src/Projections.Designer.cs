namespace Common.EventStore {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // класс с помощью таких средств, как ResGen или Visual Studio.
    // Для добавления или удаления члена измените файл .ResX, а затем перезапустите ResGen
    // с параметром /str или заново постройте свой VS-проект.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Projections {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Projections() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Common.EventStore.Projections", typeof(Projections).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to fromAll()
        ///.when({
        ///    $init: function (state) {
        ///        state.systems = {};
        ///    },
        ///
        ///    MissionCreated: function (state, event) {
        ///        var linkTo = event.data.SourceSystem;
        ///        if (state.systems[linkTo]) {
        ///            return;
        ///        }
        ///        
        ///        state.systems[linkTo] = { subcription: {} };
        ///        fromCategory(linkTo).when({
        ///            $init: function (state) {
        ///                state.runners = {};
        ///            },
        ///
        ///            MissionRunDispatched: function (state, event) {
        ///                var linkTo = event.data.RunnerID;
        ///                if (state.sys [整文件被截断]&quot;;.
        /// </summary>
        public static string GreeterSagas {
            get {
                return ResourceManager.GetString("GreeterSagas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to fromAll()
        ///.when({
        ///    $init: function (state) {
        ///        state.systems = {};
        ///    },
        ///
        ///    MissionCreated: function (state, event) {
        ///        var linkTo = event.data.SourceSystem;
        ///        if (state.systems[linkTo]) {
        ///            return;
        ///        }
        ///        
        ///        state.systems[linkTo] = { subcription: {} };
        ///        fromCategory(linkTo).when({
        ///            $init: function (state) {
        ///                state.runners = {};
        ///            },
        ///
        ///            MissionRunDispatched: function (state, event) {
        ///                var linkTo = event.data.RunnerID;
        ///                if (state.sys [整文件被截断]&quot;;.
        /// </summary>
        public static string RunnerSagas {
            get {
                return ResourceManager.GetString("RunnerSagas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to fromStream(&apos;$ce-Valets&apos;)
        ///.whenAny(function(state, event) {
        ///    linkTo(&quot;Valets-&quot; + event.sequenceNumber, event);
        ///})
        ///.outputTo(&apos;Valets&apos;);
        ///.
        /// </summary>
        public static string Valets {
            get {
                return ResourceManager.GetString("Valets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to fromCategory(&apos;Valets&apos;).foreachStream().when({
        ///  $init: function (state) {
        ///    state.$stats = {};
        /// },
        ///
        /// ValetsCreated: function (state, event) {
        ///    var linkTo = &quot;Valets-EventList-&quot; + event.body.Name;
        ///    if (state.$stats[linkTo]) {
        ///        return;
        ///     }
        ///
        ///     state.$stats[linkTo] = event [的其余部分被截断]&quot;; 的本地化字符串。
        /// </summary>
        public static string Valets_Events {
            get {
                return ResourceManager.GetString("Valets_Events", resourceCulture);
            }
        }
    }
}
