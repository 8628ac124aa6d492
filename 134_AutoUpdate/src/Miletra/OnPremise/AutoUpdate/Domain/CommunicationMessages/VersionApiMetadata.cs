using System.Collections.Generic;

namespace Miletra.OnPremise.AutoUpdate.Domain.CommunicationMessages
{
    /// <summary>
    /// A plain class with reference equality. String properties are declared non-nullable but have
    /// no initializer, so they stay null when the lookup response omits them.
    /// </summary>
    public class VersionApiMetadata
    {
        /// <summary>
        /// Gets or sets the url from where you can download the installer executable.
        /// </summary>
        public string InstallerUrl { get; set; }

        /// <summary>
        /// Gets or sets the name of the installer executable (including extension).
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets APIs schema version.
        /// </summary>
        public string SchemaVersion { get; set; }

        /// <summary>
        /// Gets or sets update subcomponents.
        /// </summary>
        public ICollection<SubComponent>? SubComponents { get; set; }

        /// <summary>
        /// SubComponents is nullable: null and an empty collection should both be treated as
        /// nothing to fetch.
        /// </summary>
        public class SubComponent
        {
            /// <summary>
            /// Gets or sets subcomponents name.
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// Gets or sets subcomponents version.
            /// </summary>
            public string Version { get; set; }

            /// <summary>
            /// Gets or sets subcomponent type.
            /// </summary>
            public string Component { get; set; }

            /// <summary>
            /// Gets or sets the hash of the subcomponent.
            /// </summary>
            public string Hash { get; set; }

            /// <summary>
            /// Gets or sets the direct url of the subcomponent.
            /// </summary>
            public string Url { get; set; }

            /// <summary>
            /// Gets or sets the filename (with extension) of the subcomponent once saved.
            /// </summary>
            public string FileName { get; set; }

            /// <summary>
            /// Gets or sets the filesize.
            /// </summary>
            public int FileSize { get; set; }
        }
    }
}
