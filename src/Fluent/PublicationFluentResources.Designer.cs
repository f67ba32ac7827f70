namespace FendaVia.Em2s.ServiceModel.Publication.Fluent {
    /// <summary>
    ///   Une classe de ressource fortement typée utilisée pour rechercher des chaînes localisées, etc.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class PublicationFluentResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PublicationFluentResources() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FendaVia.Em2s.ServiceModel.Publication.Fluent.PublicationFluentResources", typeof(PublicationFluentResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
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
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Data source parameter '{0}' is already declared on property '{1}'..
        /// </summary>
        internal static string DataSourceParameterAlreadyDeclared {
            get {
                return ResourceManager.GetString("DataSourceParameterAlreadyDeclared", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The type '{0}' associated with data source parameter '{1}' is not a primitive type..
        /// </summary>
        internal static string DataSourceTypeIsNotPrimitive {
            get {
                return ResourceManager.GetString("DataSourceTypeIsNotPrimitive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Endpoint path "{0}" already used by another endpoint..
        /// </summary>
        internal static string EndpointPathAlreadyUsed {
            get {
                return ResourceManager.GetString("EndpointPathAlreadyUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Endpoint "{0}" is associated to a type without any type description. Missing call to "TypeFrom" method on type "{1}"..
        /// </summary>
        internal static string EndpointTypeHaveNoTypeDescription {
            get {
                return ResourceManager.GetString("EndpointTypeHaveNoTypeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à An enum value definition named "{0}" already exists..
        /// </summary>
        internal static string EnumValueAlreadyExists {
            get {
                return ResourceManager.GetString("EnumValueAlreadyExists", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Property "{0}" containing "{0}" collection of elements is not tied to any complex type. You should call "With" method..
        /// </summary>
        internal static string NoComplexTypeConfiguredForElement {
            get {
                return ResourceManager.GetString("NoComplexTypeConfiguredForElement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Property "{0}" containing sub element is not tied to any complex type. You should call "With" method..
        /// </summary>
        internal static string NoComplexTypeConfiguredForProperty {
            get {
                return ResourceManager.GetString("NoComplexTypeConfiguredForProperty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No element type configured for data source value of property "{0}". You should call "{1}" method..
        /// </summary>
        internal static string NoElementTypeConfiguredForDataSource {
            get {
                return ResourceManager.GetString("NoElementTypeConfiguredForDataSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No endpoint configured for endpoint link property "{0}". You should call "To" method..
        /// </summary>
        internal static string NoEndpointConfiguredForEndpointLink {
            get {
                return ResourceManager.GetString("NoEndpointConfiguredForEndpointLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No "{0}" type configured for endpoint "{0}". You should call "{1}" method..
        /// </summary>
        internal static string NoTypeConfiguredForEndpoint {
            get {
                return ResourceManager.GetString("NoTypeConfiguredForEndpoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The publication web service configurator is already registered..
        /// </summary>
        internal static string PublicationWebServiceConfiguratorAlreadyRegistered {
            get {
                return ResourceManager.GetString("PublicationWebServiceConfiguratorAlreadyRegistered", resourceCulture);
            }
        }
    }
}
