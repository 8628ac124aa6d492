/*
 * Builds ScanningAsset objects tied to the injected scan configuration and gives each one a
 * MacAddressCollection. Create first tries a chain made for that asset, which runs MAC addresses
 * through MacAddressConverter and then through the configuration's MacAddressBlackListFilter into
 * an OrderedSetChain. If building that chain throws, it uses the default chain built once in the
 * constructor.
 */
using Miletra.Scanning;
using PrineMex.BL;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.Collections.Chains;
using PrineMex.Utilities.Converters;
using PrineMex.Utilities.Filters;
using PrineMex.Utilities.MacAddresses;
using System;

namespace PrineMex.BaseClasses
{
    /// <summary>
    /// Factory for creating new ScanningAssets.
    /// </summary>
    public class AssetFactory : IAssetFactory
    {
        private readonly IScanConfig _scanConfig;
        /// <summary>
        /// Built once and shared by every asset whose own chain could not be built; unlike that
        /// chain, its FilteredChain has a null next chain.
        /// </summary>
        private readonly ConverterChain<string> _defaultMacAddressChain;
        /// <summary>
        /// Construktor.
        /// </summary>
        /// <param name="scanConfig"></param>
        public AssetFactory(IScanConfig scanConfig)
        {
            // Fails at construction, so a null configuration never reaches Create.
            _scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
            _defaultMacAddressChain = new ConverterChain<string>(new MacAddressConverter(), new FilteredChain<string>(new InvertedFilter<string>(new DummyFilter<string>(false)), null));
        }
        /// <summary>
        /// Creates a new ScanningAsset.
        /// </summary>
        public ScanningAsset Create()
        {
            // The asset starts with an empty string and shares this factory's configuration
            // instance.
            var scanningAsset = new ScanningAsset(string.Empty, _scanConfig);

            var flag = false;
            try
            {

                if (_scanConfig != null)
                {

                    // A new OrderedSetChain is created on each call, so assets never share MAC
                    // storage through this chain.
                    var macAddressChain = new ConverterChain<string>(new MacAddressConverter(), new FilteredChain<string>(_scanConfig.MacAddressBlackListFilter, new OrderedSetChain<string>()));
                    scanningAsset.MacAddresses = new MacAddressCollection(macAddressChain);

                    // Set only after the assignment succeeds. Any exception from reading the
                    // blacklist filter or building the chain is swallowed and leaves this false.
                    flag = true;

                }
            }
            catch (Exception)
            {
            }
            if (!flag)
            {
                // Fallback path: the asset gets the shared default chain instead of the
                // blacklist-filtered one.
                scanningAsset.MacAddresses = new MacAddressCollection(_defaultMacAddressChain);
            }
            return scanningAsset;
        }
    }
}
