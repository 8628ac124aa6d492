namespace LS.Models
{
    /// <summary>A feature a console version brought (a row of tsysNewFeatures), shown in the warnings menu.</summary>
    public class NewFeature
    {
        public int FeatureId { get; set; }
        public string Version { get; set; } = "";
        public string Name { get; set; } = "";
        public string Description { get; set; } = "";
        /// <summary>Icon file in images/.</summary>
        public string Icon { get; set; } = "";
        /// <summary>Outside page about the feature.</summary>
        public string Link { get; set; } = "";
        /// <summary>Console page that configures the feature (under the site root).</summary>
        public string MenuLink { get; set; } = "";
        /// <summary>Only a licence with access to features may use it.</summary>
        public bool IsGated { get; set; }
    }
}
