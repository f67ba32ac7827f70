/*
 * Turns a WebServiceDescription into an NSwag OpenApiDocument. Generate first fills document data
 * from the base URI in the options and from the service description. It then creates one empty
 * object schema per described type, so properties can point at any type before it is filled, fills
 * and registers these schemas in name order, and adds GET paths for each endpoint, its
 * identifiable lookup and its data sources. Two fixed paths, /entities and /datasamples, with
 * schemas generated from PublicEntity and PublicDataSamples, are added last. Nested visitor
 * classes convert property and type descriptions into JSON schemas and share the list of
 * pre-created SwaggerType schemas, so named types become references into it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NJsonSchema;
using NJsonSchema.Generation;
using NSwag;
using NSwag.Generation;

namespace FendaVia.Em2s.ServiceModel.Publication.Swagger
{
   public class SwaggerPublicationDocumentationGenerator
   {
      #region Constructors

      public SwaggerPublicationDocumentationGenerator()
      {
      }

      #endregion

      #region Public methods

      public OpenApiDocument Generate(WebServiceDescription serviceDescription, SwaggerPublicationDocumentationGeneratorOptions options)
      {
         ValidationHelper.IsNotNull(serviceDescription, "serviceDescription");
         ValidationHelper.IsNotNull(options, "options");

         var document = new OpenApiDocument();
         // The URI is split: its path part becomes BasePath and its authority, host plus any
         // non-default port, becomes Host.
         document.BasePath = options.BasePath.AbsolutePath;
         document.Host = options.BasePath.Authority;
         // Only http and https are mapped; a base URI with any other scheme makes the indexer
         // throw KeyNotFoundException before anything else is added.
         document.Schemes.Add( schemesMapping[ options.BasePath.Scheme ] );
         document.Info.Title = (string) serviceDescription.Title;
         document.Info.Description = (string) serviceDescription.Description;
         document.Info.Version = serviceDescription.Version;

         if ( serviceDescription.Contact != null )
            document.Info.Contact = new OpenApiContact
            {
               Name = serviceDescription.Contact.Name,
               Email = serviceDescription.Contact.Email
            };

         // All schemas are created before any is filled, so a property whose type comes later in
         // name order, or is its own type, can already point at that type's schema object.
         var swaggerTypes = serviceDescription.Types.Select( type => new SwaggerType( type ) ).ToArray();
         // Definitions are added in alphabetical type order; the lookup uses Single, so two
         // described types with the same name make it throw.
         foreach ( var type in serviceDescription.Types.OrderBy( t => t.Name ) )
         {
            var swaggerType = swaggerTypes.Single( t => t.Name == type.Name ).Type;
            FillProperties( swaggerType, type, swaggerTypes );
            document.Definitions.Add( type.Name, swaggerType );
         }

         // Endpoints are handled in path order; each first gets a collection GET at /path whose
         // 200 response is an array of the endpoint's type.
         foreach ( var endPoint in serviceDescription.Endpoints.OrderBy( endPoint => endPoint.Path ) )
         {
            var get = new OpenApiPathItem();
            get.Add( "get", CreateOperation( endPoint.OperationName, endPoint, endPoint.Type, endPoint, false, swaggerTypes ) );
            document.Paths.Add( "/" + endPoint.Path, get );

            // With an identifiable data source, a second GET returns one item and takes the
            // identifier as a required path parameter; for path orders and identifier name orderId
            // the format gives /orders{orderId}/, with no slash before the brace.
            if ( endPoint.IdentifiableDataSource != null )
            {
               var identifiableDataSourceOperation = CreateOperation( endPoint.IdentifiableDataSource.OperationName, endPoint, endPoint.Type, 
                  endPoint.IdentifiableDataSource, true, swaggerTypes );
               identifiableDataSourceOperation.Parameters.Add( CreateParameter( endPoint.IdentifiableDataSource ) );

               get = new OpenApiPathItem();
               get.Add( "get", identifiableDataSourceOperation );
               document.Paths.Add( StringHelper.FormatInvariantCulture( "/{0}{{{1}}}/", endPoint.Path, endPoint.IdentifiableDataSource.IdentifierName ), get );

               // Data sources are published only below an identifiable data source, in name order:
               // each becomes, for example, /orders{orderId}/lines/. Its parameters are the
               // identifier followed by one query parameter per data source parameter, and its
               // response is an array of the data source's element type.
               foreach ( var dataSource in endPoint.DataSources.OrderBy( ds => ds.DataSource.Name ) )
               {
                  identifiableDataSourceOperation = CreateOperation( dataSource.OperationName, endPoint, dataSource.DataSource.ElementType, dataSource, false, 
                     swaggerTypes );
                  identifiableDataSourceOperation.Parameters.Add( CreateParameter( endPoint.IdentifiableDataSource ) );

                  foreach ( var parameter in dataSource.DataSource.Parameters )
                     identifiableDataSourceOperation.Parameters.Add( CreateParameter( parameter ) );

                  get = new OpenApiPathItem();
                  get.Add( "get", identifiableDataSourceOperation );
                  document.Paths.Add( StringHelper.FormatInvariantCulture( "/{0}{{{1}}}/{2}/", endPoint.Path, 
                     endPoint.IdentifiableDataSource.IdentifierName, dataSource.DataSource.Name ), get );
               }
            }
         }

         // The two fixed endpoints are added after the described ones in every document, whatever
         // the service description contains.
         AddEntitiesEndPointInOpenApiDocument( document );
         AddDatasamplesEndPointInOpenApiDocument( document );
         return document;
      }

      /// <summary>
      /// Adds /entities as a GET with an optional hierarchyname query parameter; the PublicEntity
      /// schema is generated from the CLR type by NJsonSchema and registered under a fixed name.
      /// </summary>
      private void AddEntitiesEndPointInOpenApiDocument( OpenApiDocument document )
      {
         var entitiesSchema = new OpenApiSchemaGenerator( new OpenApiDocumentGeneratorSettings()).Generate( typeof( PublicEntity ) );
         document.Definitions.Add( "PublicEntity", entitiesSchema );

         // String maps to a string type with no format, so the parameter carries no Format.
         var hierarchyParameterType = GetJsonObjectTypeFormat( PrimitiveTypes.String );
         var hierarchyParameter = new OpenApiParameter()
                                  {
                                     Name = "hierarchyname",
                                     Description = "the name of the hierarchy",
                                     IsRequired = false,
                                     Kind = OpenApiParameterKind.Query,
                                     Type = hierarchyParameterType.Type,
                                     Format = hierarchyParameterType.Format
                                  };
         var hierarchyPathPiece = new OpenApiPathItem();
         hierarchyPathPiece.Add( "get", new OpenApiOperation
                                        {
                                           Parameters = { hierarchyParameter },
                                           Tags = { "Publication" },
                                           Summary = "Gets all entities using the supplied hierarchyName.",
                                           OperationId = "Publication_GetAllEntities"
                                        } );
         document.Paths.Add( "/entities", hierarchyPathPiece );
      }

      /// <summary>
      /// Adds /datasamples as a GET with three required query parameters: a series id as a string
      /// and start and end as date-time strings; the PublicDataSamples schema is generated and
      /// registered like PublicEntity.
      /// </summary>
      private void AddDatasamplesEndPointInOpenApiDocument( OpenApiDocument document )
      {
         var datasamplesSchema = new OpenApiSchemaGenerator( new OpenApiDocumentGeneratorSettings()).Generate( typeof( PublicDataSamples ) );
         document.Definitions.Add( "PublicDataSamples", datasamplesSchema );

         var datasIdParameterType = GetJsonObjectTypeFormat( PrimitiveTypes.String );
         // DateTime maps to string with the date-time format, so start and end share this type and
         // format.
         var dateTimeParameterType = GetJsonObjectTypeFormat( PrimitiveTypes.DateTime );

         var parameterDataId = new OpenApiParameter()
                               {
                                  Name = "id",
                                  Description = "The time series id ( or indicator id)",
                                  IsRequired = true,
                                  Kind = OpenApiParameterKind.Query,
                                  Type = datasIdParameterType.Type,
                                  Format = datasIdParameterType.Format
                               };
         var parameterStart = new OpenApiParameter()
                              {
                                 Name = "start",
                                 Description = "Start of the interval",
                                 IsRequired = true,
                                 Kind = OpenApiParameterKind.Query,
                                 Type = dateTimeParameterType.Type,
                                 Format = dateTimeParameterType.Format
                              };
         var parameterEnd = new OpenApiParameter()
                            {
                               Name = "end",
                               Description = "End of the interval",
                               IsRequired = true,
                               Kind = OpenApiParameterKind.Query,
                               Type = dateTimeParameterType.Type,
                               Format = dateTimeParameterType.Format
                            };
         var pathItem = new OpenApiPathItem();
         pathItem.Add( "get", new OpenApiOperation
                              {
                                 Parameters =
                                 {
                                    parameterDataId,
                                    parameterStart,
                                    parameterEnd
                                 },
                                 Tags = { "Publication" },
                                 Summary = "Get data samples of the supplied time series (or indicator) between two dates."
                                 , OperationId = "Publication_GetDataSamples"
                              } );
         document.Paths.Add( "/datasamples", pathItem );
      }

      #endregion

      #region Helpers

      /// <summary>
      /// The lookup uses the default case-sensitive comparer; Uri.Scheme is returned in lower case,
      /// so any http or https URI finds its entry.
      /// </summary>
      private static readonly IDictionary<string, OpenApiSchema> schemesMapping =
         new Dictionary<string, OpenApiSchema>
         {
            { "http", OpenApiSchema.Http },
            { "https", OpenApiSchema.Https }
         };

      /// <summary>
      /// Builds a GET operation that produces JSON and is tagged with the endpoint path with
      /// slashes removed, so path api/orders gives tag apiorders. When
      /// isIdentifiableDataSourceOperation is true the 200 response is the type's schema itself and
      /// a 404 is added; otherwise the schema is wrapped in an array.
      /// </summary>
      private static OpenApiOperation CreateOperation( string id, EndpointDescription endPoint, TypeDescriptionBase type, IEndpointDescription description, 
         bool isIdentifiableDataSourceOperation, IReadOnlyList<SwaggerType> allTypes )
      {
         var operation = new OpenApiOperation();
         operation.OperationId = id;
         operation.Produces = new List<string>();
         operation.Produces.Add( "application/json" );
         operation.Tags.Add( endPoint.Path.Replace( "/", string.Empty ) );
         
         // Description and summary are each copied only when present, using the Value of the
         // localizable text.
         if (description != null && description.Description != null)
            operation.Description = description.Description.Value;
         if ( description != null && description.Summary != null )
            operation.Summary = description.Summary.Value;

         var response = new OpenApiResponse();
         
         // Despite its name this is the element schema; it becomes the item of an array only for
         // collection responses.
         var arrayProperty = TypeDescriptionBaseConverter.Convert( type, null, allTypes );
         if ( isIdentifiableDataSourceOperation )
            response.Schema = arrayProperty;
         else
            response.Schema = new JsonSchema
                              {
                                 Type = JsonObjectType.Array,
                                 Item = arrayProperty
                              };
        
         operation.Responses.Add( "200", response );

         // The 404 text casts type to TypeDescription, so an identifiable operation must be given
         // a TypeDescription; any other TypeDescriptionBase makes the cast throw
         // InvalidCastException.
         if ( isIdentifiableDataSourceOperation )
            operation.Responses.Add( "404", new OpenApiResponse
                                            {
                                               Description = StringHelper.FormatCurrentUICulture( PublicationUIResources.OpenApiResponseNotFound, ( (TypeDescription) type ).Name )
                                            } );

         return operation;
      }

      /// <summary>
      /// Identifier parameters are always required, placed in the path and typed as string,
      /// whatever the identifier's real type.
      /// </summary>
      private static OpenApiParameter CreateParameter( IdentifiableDataSource identifiableDataSource )
      {
         var parameter = new OpenApiParameter();
         parameter.Name = identifiableDataSource.IdentifierName;
         parameter.IsRequired = true;
         parameter.Kind = OpenApiParameterKind.Path;
         parameter.Type = JsonObjectType.String;

         // The description is set only when the identifiable data source has one.
         if ( identifiableDataSource.IdentifierDescription != null )
            parameter.Description = (string) identifiableDataSource.IdentifierDescription;

         return parameter;
      }

      /// <summary>
      /// Data source parameters go in the query string; their JSON type and format come from the
      /// parameter's TypeDescription through GetJsonObjectTypeFormat.
      /// </summary>
      private static OpenApiParameter CreateParameter( DataSourceParameterDescription parameter )
      {
         var result = new OpenApiParameter
                      {
                         Name = parameter.Name,
                         Description = (string) parameter.Description,
                         IsRequired = parameter.IsRequired,
                         Kind = OpenApiParameterKind.Query
                      };

         var parameterFormat = GetJsonObjectTypeFormat( parameter.Type );
         result.Type = parameterFormat.Type;
         result.Format = parameterFormat.Format;

         return result;
      }

      /// <summary>
      /// Adds each property under its own name to the pre-created schema; other schemas point at
      /// this same object, so filling it here also completes them.
      /// </summary>
      private static void FillProperties( JsonSchema swaggerType, TypeDescription type, IReadOnlyList<SwaggerType> allTypes )
      {
         foreach ( var property in type.Properties )
            swaggerType.Properties.Add( property.Name, PropertyTypeDescriptionConverter.Convert( property, allTypes ) );
      }

      /// <summary>
      /// Checks the known PrimitiveTypes entries in order: Int32 gives integer/int32, Decimal gives
      /// number/decimal, DateTime gives string/date-time. Any other type, including every
      /// non-primitive one, falls through to Object with no format.
      /// </summary>
      private static JsonObjectTypeFormat GetJsonObjectTypeFormat( TypeDescription type )
      {
         if ( type == PrimitiveTypes.String )
            return new JsonObjectTypeFormat( JsonObjectType.String, null );

         if ( type == PrimitiveTypes.Int32 )
            return new JsonObjectTypeFormat( JsonObjectType.Integer, "int32" );

         if ( type == PrimitiveTypes.DateTime )
            return new JsonObjectTypeFormat( JsonObjectType.String, "date-time" );

         if ( type == PrimitiveTypes.Double )
            return new JsonObjectTypeFormat( JsonObjectType.Number, "double" );

         if ( type == PrimitiveTypes.Decimal )
            return new JsonObjectTypeFormat( JsonObjectType.Number, "decimal" );

         if ( type == PrimitiveTypes.Boolean )
            return new JsonObjectTypeFormat( JsonObjectType.Boolean, null );

         return new JsonObjectTypeFormat( JsonObjectType.Object, null );
      }

      #endregion

      #region Types

      /// <summary>
      /// Pairs a JSON type with an optional format; a null format means no Format value is set on
      /// the parameter or schema.
      /// </summary>
      private sealed class JsonObjectTypeFormat
      {
         #region Constructors

         public JsonObjectTypeFormat( JsonObjectType type, string format )
         {
            ValidationHelper.IsDefined( type, "type" );

            this.type = type;
            this.format = format;
         }

         #endregion

         #region Public properties

         public JsonObjectType Type { get { return type; } }
         public string Format { get { return format; } }

         #endregion

         #region Internal data

         private readonly JsonObjectType type;
         private readonly string format;

         #endregion
      }

      /// <summary>
      /// Keeps a type's name next to an object schema that holds only the type's description at
      /// first; FillProperties adds the properties later, and references point at this same
      /// instance.
      /// </summary>
      private sealed class SwaggerType
      {
         #region Constructors

         public SwaggerType( TypeDescription type )
         {
            ValidationHelper.IsNotNull( type, "type" );
            // Anonymous types get no named definition; the converters inline them instead, so only
            // named types are expected here.
            System.Diagnostics.Contracts.Contract.Requires( !type.IsAnonymous, null );

            name = type.Name;
            this.type = new JsonSchema
                        {
                           Description = (string) type.Description,
                           Type = JsonObjectType.Object
                        };
         }

         #endregion

         #region Public properties

         public string Name { get { return name; } }
         public JsonSchema Type { get { return type; } }

         #endregion

         #region Internal data

         private readonly string name;
         private readonly JsonSchema type;

         #endregion
      }

      /// <summary>
      /// Converts one property's type description into a JSON schema property. Convert makes a new
      /// visitor per property, and the visitor keeps that PropertyDescription so each Visit can
      /// copy the property's description; nested anonymous members recurse through Convert with
      /// their own visitor.
      /// </summary>
      private sealed class PropertyTypeDescriptionConverter : IPropertyTypeDescriptionVisitor<JsonSchemaProperty>
      {
         #region Constructors

         private PropertyTypeDescriptionConverter( PropertyDescription property, IReadOnlyList<SwaggerType> allTypes )
         {
            ValidationHelper.IsNotNull( property, "property" );
            ValidationHelper.AllItemsAreNotNull( allTypes, "allTypes" );

            this.property = property;
            this.allTypes = allTypes;
         }

         #endregion

         #region Public methods

         public static JsonSchemaProperty Convert( PropertyDescription property, IReadOnlyList<SwaggerType> allTypes )
         {
            ValidationHelper.IsNotNull( property, "property" );
            ValidationHelper.AllItemsAreNotNull( allTypes, "allTypes" );

            var converter = new PropertyTypeDescriptionConverter( property, allTypes );
            return property.Type.Accept( converter );
         }

         public JsonSchemaProperty Visit( CollectionPropertyTypeDescription collection )
         {
            ValidationHelper.IsNotNull( collection, "collection" );

            var result = new JsonSchemaProperty();
            result.Type = JsonObjectType.Array;

            // The element schema depends on its kind: anonymous element types are inlined as an
            // object whose properties are converted recursively, primitive ones are converted
            // directly, and named ones refer to the pre-created schema found by name.
            if ( collection.ElementType.IsAnonymous )
               result.Item = CreateJsonSchemaFromAnonymousType( collection.ElementType );
            else if ( collection.ElementType.IsPrimitive )
               result.Item = TypeDescriptionBaseConverter.Convert( collection.ElementType, null, allTypes );
            else
               result.Item = new JsonSchema { Reference = GetJsonSchemaReference( collection.ElementType, allTypes ) };

            if ( property.Description != null )
               result.Description = (string) property.Description;

            return result;
         }

         public JsonSchemaProperty Visit( DataSourcePropertyTypeDescription dataSource )
         {
            ValidationHelper.IsNotNull( dataSource, "dataSource" );

            var result = new JsonSchemaProperty();
            result.Type = JsonObjectType.Object;

            // Only anonymous data source types are handled: the schema is an object with an href
            // string followed by the type's own properties, converted recursively. A named type
            // throws NotSupportedException.
            if ( ( (TypeDescription) dataSource.Type ).IsAnonymous )
            {
               result.Properties.Add( "href", new JsonSchemaProperty
                                              {
                                                 Type = JsonObjectType.String
                                              } );
               
               foreach ( var prop in ( (TypeDescription) dataSource.Type ).Properties )
                  result.Properties.Add( prop.Name, Convert( prop, allTypes ) );
            }
            else
               throw new NotSupportedException( PublicationResources.DataSourcePropertyOfNonAnonymousNotSupported );

            if ( property.Description != null )
               result.Description = (string) property.Description;

            return result;
         }

         /// <summary>
         /// Endpoint links are documented as plain strings; nothing about the linked endpoint goes
         /// into the schema.
         /// </summary>
         public JsonSchemaProperty Visit( EndpointLinkPropertyTypeDescription endpointLink )
         {
            ValidationHelper.IsNotNull( endpointLink, "endpointLink" );

            var result = new JsonSchemaProperty();
            result.Type = JsonObjectType.String;

            if ( property.Description != null )
               result.Description = (string) property.Description;

            return result;
         }

         /// <summary>
         /// The parameter hides the property field, so this.property is needed to reach the owning
         /// property's description, which is passed into the type conversion; the example value is
         /// then set on the result.
         /// </summary>
         public JsonSchemaProperty Visit( SimplePropertyTypeDescription property )
         {
            ValidationHelper.IsNotNull( property, "property" );

            var result = TypeDescriptionBaseConverter.Convert( property.ReturnType, this.property.Description, allTypes );
            result.Example = property.Example;

            return result;
         }

         #endregion

         #region Helpers

         /// <summary>
         /// Single throws unless exactly one pre-created schema has the type's name, so the type
         /// must be among the service description's types.
         /// </summary>
         private static JsonSchema GetJsonSchemaReference( TypeDescription type, IReadOnlyList<SwaggerType> allTypes )
         {
            return allTypes.Single( t => t.Name == type.Name ).Type;
         }

         /// <summary>
         /// Builds an inline object schema for an anonymous type, converting each property with a
         /// new visitor for that property.
         /// </summary>
         private JsonSchema CreateJsonSchemaFromAnonymousType( TypeDescription type )
         {
            var result = new JsonSchema();
            result.Type = JsonObjectType.Object;

            foreach ( var prop in type.Properties )
               result.Properties.Add( prop.Name, Convert( prop, allTypes ) );

            return result;
         }

         #endregion

         #region Internal data

         private readonly PropertyDescription property;
         private readonly IReadOnlyList<SwaggerType> allTypes;

         #endregion
      }

      /// <summary>
      /// Converts an enum or a plain type description into a schema property. The description given
      /// to Convert is used only by Visit(TypeDescription); Visit(EnumDescription) uses the enum's
      /// own description instead.
      /// </summary>
      private sealed class TypeDescriptionBaseConverter : ITypeDescriptionBaseVisitor<JsonSchemaProperty>
      {
         #region Constructors

         private TypeDescriptionBaseConverter( LocalizableString description, IReadOnlyList<SwaggerType> allTypes )
         {
            ValidationHelper.AllItemsAreNotNull( allTypes, "allTypes" );

            this.allTypes = allTypes;
            this.description = description;
         }

         #endregion

         #region Public methods

         public static JsonSchemaProperty Convert( TypeDescriptionBase type, LocalizableString description, IReadOnlyList<SwaggerType> allTypes )
         {
            ValidationHelper.IsNotNull( type, "type" );
            ValidationHelper.AllItemsAreNotNull( allTypes, "allTypes" );

            var converter = new TypeDescriptionBaseConverter( description, allTypes );
            return type.Accept( converter );
         }

         /// <summary>
         /// Enums become string schemas listing the value names. The description gets one markdown
         /// bullet per value, so a value Open described as in progress appends a newline and then *
         /// `Open` - in progress after the enum's own description.
         /// </summary>
         public JsonSchemaProperty Visit( EnumDescription enumDescription )
         {
            ValidationHelper.IsNotNull( enumDescription, "enumDescription" );

            var result = new JsonSchemaProperty();
            result.Type = JsonObjectType.String;
            var description = new System.Text.StringBuilder();

            if ( enumDescription.Description != null )
               description.Append( (string) enumDescription.Description );

            foreach ( var value in enumDescription.Values )
            {
               description.AppendFormat( "\n * `{0}` - {1}", value.Name, value.Description );
               result.Enumeration.Add( value.Name );
            }

            result.Description = description.ToString();
            return result;
         }

         /// <summary>
         /// The JSON type and format come from GetJsonObjectTypeFormat, so every non-primitive type
         /// comes out as Object. Anonymous ones are then inlined property by property, while named
         /// ones get a Reference to their pre-created schema, found by name with Single.
         /// </summary>
         public JsonSchemaProperty Visit( TypeDescription type )
         {
            ValidationHelper.IsNotNull( type, "type" );

            var result = new JsonSchemaProperty();

            var format = GetJsonObjectTypeFormat( type );
            result.Type = format.Type;
            result.Format = format.Format;

            if ( description != null )
               result.Description = (string) description;

            if ( format.Type == JsonObjectType.Object )
            {
               if ( type.IsAnonymous )
               {
                  foreach ( var prop in type.Properties )
                     result.Properties.Add( prop.Name, PropertyTypeDescriptionConverter.Convert( prop, allTypes ) );
               }
               else
                  result.Reference = allTypes.Single( t => t.Name == type.Name ).Type;
            }

            return result;
         }

         #endregion

         #region Internal data

         private readonly IReadOnlyList<SwaggerType> allTypes;
         private readonly LocalizableString description;

         #endregion
      }

      #endregion
   }
}
