/*
 * Flattens a tree of bus configurations into one lazy sequence of modules. Bus configs are taken
 * in Id order, and each of their logical devices is yielded. The same walk then repeats on that
 * device's own bus configs, giving a depth-first pre-order listing.
 */
using System.Collections.Generic;
using System.Linq;
using Destructurama.Attributed;
using Miletra.Discovery.Model.Common;

namespace Miletra.Discovery.Model.OT
{
    public partial class Module : IEntity
    {
        /// <summary>
        ///     Retrieves all modules from a <see cref="Module" /> recursively
        /// </summary>
        public static IEnumerable<Module> GetAllModulesFromBusConfigsRecursively(IEnumerable<BusConfig> busConfigs)
        {
            foreach (var busConfig in busConfigs.OrderBy(busConfig => busConfig.Id).SelectMany(busConfig => busConfig.LogicalDevices))
            {
                yield return busConfig;

                // The recursion makes each device come before all of its descendants. Nothing
                // checks for null, so a null collection throws during enumeration.
                foreach (var module in GetAllModulesFromBusConfigsRecursively(busConfig.BusConfigs))
                    yield return module;
            }
        }
    }
}
