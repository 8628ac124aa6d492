/*
 * Base for fallback data providers that has an empty distribution configuration list and leaves
 * the data type and its retrieval to subclasses.
 */
using System.Collections.Generic;
using Miletra.IT.Sensor.Unix.Dto;

namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback.Base
{
    public abstract class FallbackBaseDataProvider<T> : UnixBaseDataProvider<T>
    {
        protected FallbackBaseDataProvider(): base()
        { 
        }

        public override List<UnixDistributionConfiguration> DistributionConfigurations => new();
    }
}
