/*
 * Settings for WebServiceDescription; Version defaults to "1.0.0", while title, description and
 * contact stay null unless set.
 */
using System;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    public sealed class WebServiceDescriptionOptions
    {
        public WebServiceDescriptionOptions()
        {
            Version = "1.0.0";
        }

        public string Version { get; set; }
        public LocalizableString Description { get; set; }
        public LocalizableString Title { get; set; }
        public WebServiceContact Contact { get; set; }
    }
}
