/*
 * Holds the base URI from which the Swagger generator takes the document's path, host and scheme;
 * the URI is required and cannot change after construction.
 */
using System;

namespace FendaVia.Em2s.ServiceModel.Publication.Swagger
{
   public sealed class SwaggerPublicationDocumentationGeneratorOptions
   {
      #region Constructors

      public SwaggerPublicationDocumentationGeneratorOptions( Uri basePath )
      {
         ValidationHelper.IsNotNull( basePath, "basePath" );

         this.basePath = basePath;
      }

      #endregion

      #region Public properties

      public Uri BasePath { get { return basePath; } }

      #endregion

      #region Internal data

      private readonly Uri basePath;

      #endregion
   }
}
