namespace Brarovo.Front.Api.RendaVik.Resources {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Language {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Language() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Brarovo.Front.Api.RendaVik.Resources.Language", typeof(Language).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string CopyCannotBePrinted {
            get {
                return ResourceManager.GetString("CopyCannotBePrinted", resourceCulture);
            }
        }
        
        internal static string EmergencyCancelPaymentSilentlyNotImplemented {
            get {
                return ResourceManager.GetString("EmergencyCancelPaymentSilentlyNotImplemented", resourceCulture);
            }
        }
        
        internal static string ErrorDoReturnPaymentTransaction {
            get {
                return ResourceManager.GetString("ErrorDoReturnPaymentTransaction", resourceCulture);
            }
        }
        
        internal static string IsNullOrEmpty {
            get {
                return ResourceManager.GetString("IsNullOrEmpty", resourceCulture);
            }
        }
        
        internal static string PluginFailedToStart {
            get {
                return ResourceManager.GetString("PluginFailedToStart", resourceCulture);
            }
        }
        
        internal static string PluginStartedSuccessfully {
            get {
                return ResourceManager.GetString("PluginStartedSuccessfully", resourceCulture);
            }
        }
        
        internal static string ReturnPaymentSilentlyNotImplemented {
            get {
                return ResourceManager.GetString("ReturnPaymentSilentlyNotImplemented", resourceCulture);
            }
        }
        
        internal static string ReturnPaymentWithoutOrderNotImplemented {
            get {
                return ResourceManager.GetString("ReturnPaymentWithoutOrderNotImplemented", resourceCulture);
            }
        }
        
        internal static string TerminalIsBusy {
            get {
                return ResourceManager.GetString("TerminalIsBusy", resourceCulture);
            }
        }
        
        internal static string TimeoutAfterSeconds {
            get {
                return ResourceManager.GetString("TimeoutAfterSeconds", resourceCulture);
            }
        }
        
        internal static string TrialVersionActiveUntil {
            get {
                return ResourceManager.GetString("TrialVersionActiveUntil", resourceCulture);
            }
        }
        
        internal static string TrialVersionHasExpired {
            get {
                return ResourceManager.GetString("TrialVersionHasExpired", resourceCulture);
            }
        }
    }
}
