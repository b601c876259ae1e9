/*
 * Builds two fixed lists of cutting presets once, in the static constructor, and exposes them
 * through read-only properties. The constructor first runs two preparation calls. It then fills a
 * development list, whose names come from GetString by numeric id, and a factory list, whose names
 * are empty. Both properties hand back the same list objects on every call, so any change a caller
 * makes is seen by every other caller.
 */
using System.Collections.Generic;
using Common.Collections;
using Plasma.Enumerations;
using Plasma.Models;

namespace Plasma.Presets
{
    internal static class DefaultPresets
    {
        private static readonly List<Preset> developmentPresets;
        private static readonly List<Preset> factoryPresets;
        internal static List<Preset> DevelopmentPresets
        {
            get { return developmentPresets; }
        }
        internal static List<Preset> FactoryPresets
        {
            get { return factoryPresets; }
        }
        /// <summary>
        /// Both preparation calls run before any list is built, so every GetString lookup below
        /// happens after them.
        /// </summary>
        static DefaultPresets()
        {
            PrepareRuntime();
            PrepareEnvironment();
            developmentPresets = new List<Preset>();
            // Development presets set only feed, probe radius and target voltage, all in metric
            // units; every other Preset member keeps whatever default the Preset type gives it.
            // The lookup result is cast to string, so a non-string result throws
            // InvalidCastException here and the type fails to initialize.
            developmentPresets.Add(new Preset(new PresetMetadata((string)GetString(20792))
            {
                DistanceUnits = DistanceUnits.Metric
            })
            {
                CuttingFeed = 1000.0,
                ProbeRadius = (100.0),
                VoltageDesired = (145.0)
            });
            developmentPresets.Add(new Preset(new PresetMetadata((string)GetString(20816))
            {
                DistanceUnits = DistanceUnits.Metric
            })
            {
                CuttingFeed = 550.0,
                ProbeRadius = (10.0),
                VoltageDesired = (115.0)
            });
            developmentPresets.Add(new Preset(new PresetMetadata((string)GetString(20840))
            {
                DistanceUnits = DistanceUnits.Metric
            })
            {
                CuttingFeed = 5050.0,
                ProbeRadius = (85.0),
                VoltageDesired = (85.0)
            });
            // The three factory entries share system, material, consumables and units and differ
            // in the sixth metadata argument: 6, 8 and 10. As that argument rises, CuttingFeed
            // drops from 4140 to 3140 to 2260, while each Prod feed stays above its plain feed.
            factoryPresets = new List<Preset>
            {
                new Preset(new PresetMetadata(string.Empty, PlasmaCuttingSystem.HyperthermPowermax105, 105, MaterialType.MildSteel, 6, ConsumablesType.Shielded, DistanceUnits.Metric, true))
                {
                  CuttingHeight = (3.2),
                  PierceHeight = (6.4),
                  PierceDelay = (0.5),
                  CuttingFeed = 4140.0,
                  VoltageDesired = (144.0),
                  CuttingFeedProd = 5090.0,
                  VoltageDesiredProd = (145.0),
                },
                new Preset(new PresetMetadata(string.Empty, PlasmaCuttingSystem.HyperthermPowermax105, 105, MaterialType.MildSteel, 8, ConsumablesType.Shielded, DistanceUnits.Metric, true))
                {
                  CuttingHeight = (3.2),
                  PierceHeight = (6.4),
                  PierceDelay = (0.75),
                  CuttingFeed = 3140,
                  VoltageDesired = (145.0),
                  CuttingFeedProd = 3870.0,
                  VoltageDesiredProd = (145.0),
                },
                new Preset(new PresetMetadata(string.Empty, PlasmaCuttingSystem.HyperthermPowermax105, 105, MaterialType.MildSteel, 10, ConsumablesType.Shielded, DistanceUnits.Metric, true))
                {
                  CuttingHeight = (3.2),
                  PierceHeight = (6.4),
                  PierceDelay = (0.75),
                  CuttingFeed = 2260.0,
                  VoltageDesired = (145.0),
                  CuttingFeedProd = 2790.0,
                  VoltageDesiredProd = (145.0),
                },
            };
        }
        internal static void PrepareRuntime()
        {
            KFDGFBNMJJIMJDKOBMKFBHECJDGILGPIILFD.JNJLPMLFMCIKPPICECLDJIDJHDGFFCMHAHCG.kLjw4iIsCLsZtxc4lksN0j();
        }
        internal static void PrepareEnvironment()
        {
            GIKFNJHBAJEAMHFHOLFIENCBONEGMKKDOHGO.DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA.APNHFGCNKACPCKFEFBLGJIAAEJGPCNOEIIFK();
        }
        /// <summary>
        /// Passes the id through unchanged and returns the result as object, so each caller must
        /// cast it.
        /// </summary>
        internal static object GetString(int id)
        {
            return MDKNOLMJIHAOOGKIBPAGIKFJHEMIPPOMFLDL.OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(id);
        }
    }
}
