/*
 * Holds a name and an endpoint address for phone-home settings.
 */
using System;

namespace Miletra.Discovery.Update.Common.Options;

    public class PhoneHomeSettings
    {
        public string Name { get; set; }
        public Uri Url { get; set; }
    }
