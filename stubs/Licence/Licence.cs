// Stand-in for the maker's licensing service and its thread-info check. It always refuses:
// there is no key, setting or date that makes it pass. Tests open the search UI themselves.
using System;
using System.Drawing;
using System.Reflection;
using System.Resources;
using AddIns.Templates.Statistic;

namespace AddinExpress.AddIns.Common
{
    /// <summary>
    /// Every Execute overload ends in refuse, which hands RefusalText, the product icon and
    /// ProductName to Messages.ShowWarning and returns false, so the bool overloads give false and
    /// the out overload sets cancel to true. ProductName is the resource string ProductNameShort
    /// when present, else the assembly name, else empty.
    /// </summary>
    public enum IxnenexAddinBuyNowUrlCode
    {
        adxxlFindAndReplaceX
    }

    public class AdxThreadInfoProperties
    {
        public Type ThreadClass { get; private set; }
        public ResourceManager Resources { get; private set; }
        public Assembly ProductAssembly { get; private set; }
        public Icon ProductIcon { get; private set; }
        public IxnenexAddinBuyNowUrlCode BuyNowUrlCode { get; private set; }

        public void Init(Type threadClass, ResourceManager resources, object reserved, Assembly productAssembly, Icon productIcon, IxnenexAddinBuyNowUrlCode buyNowUrlCode)
        {
            ThreadClass = threadClass;
            Resources = resources;
            ProductAssembly = productAssembly;
            ProductIcon = productIcon;
            BuyNowUrlCode = buyNowUrlCode;
        }

        internal string ProductName
        {
            get
            {
                string name = Resources == null ? null : Resources.GetString("ProductNameShort");
                return name ?? (ProductAssembly == null ? string.Empty : ProductAssembly.GetName().Name);
            }
        }
    }

    public class AdxThreadInfo : IDisposable
    {
        private readonly AdxThreadInfoProperties properties;

        public AdxThreadInfo(AdxThreadInfoProperties properties)
        {
            this.properties = properties;
        }

        public void ShowAboutForm(bool modal)
        {
            Messages.ShowInformation(properties.ProductIcon, properties.ProductName, properties.ProductName);
        }

        public void Dispose()
        {
        }

        internal AdxThreadInfoProperties Properties { get { return properties; } }
    }

    public class AdxThreadInfoCheck
    {
        public enum DialogueMode
        {
            BlockForm
        }

        internal const string RefusalText = "The licence service refused this copy: it is not activated.";

        private readonly bool isCollection;

        public AdxThreadInfoCheck(bool isCollection)
        {
            this.isCollection = isCollection;
        }

        public bool Execute(AdxThreadInfoProperties properties, Statistic statistic)
        {
            return refuse(properties);
        }

        public bool Execute(AdxThreadInfoProperties properties, DialogueMode mode, DisplayModeParameters parameters)
        {
            return refuse(properties);
        }

        public void Execute(AdxThreadInfo info, out bool cancel)
        {
            cancel = !refuse(info.Properties);
        }

        private static bool refuse(AdxThreadInfoProperties properties)
        {
            Messages.ShowWarning(properties.ProductIcon, RefusalText, properties.ProductName);
            return false;
        }
    }

    public class DisplayModeParameters
    {
        public static DisplayModeParameters Instance { get; set; }

        public string RegistryKey { get; private set; }

        public DisplayModeParameters(string registryKey)
        {
            RegistryKey = registryKey;
        }
    }
}

namespace AddIns.Templates.Statistic
{
    using System.Collections.Generic;

    public enum Addin
    {
        Find,
        FindReplace
    }

    public enum IncreaseType
    {
        Click,
        CallMethodOther
    }

    /// <summary>Stand-in for the usage statistics: counts are kept in memory and never sent.</summary>
    public class Statistic
    {
        private static readonly Statistic instance = new Statistic();
        private readonly Dictionary<string, int> counts = new Dictionary<string, int>();

        public static Statistic GetInstance()
        {
            return instance;
        }

        public static void Increase(Addin addin, IncreaseType type)
        {
            string key = addin + "/" + type;
            lock (instance.counts)
            {
                int count;
                instance.counts.TryGetValue(key, out count);
                instance.counts[key] = count + 1;
            }
        }
    }
}
