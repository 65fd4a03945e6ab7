/*
 * Holds the assemblies that are scanned for serializable flow element types. Load returns only the
 * assembly that defines FlowElement, while the list constructor adds the executing assembly after
 * the given ones.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Kingdee.BOS.IBPM.Model.Element;

namespace Kingdee.BOS.IBPM.Core
{
    public class DesignerConfig
    {
        public Assembly[] Assemblies { get; private set; }
        public DesignerConfig()
        {
        }

        public DesignerConfig(IEnumerable<Assembly> assemblies)
        {
            List<Assembly> list = assemblies.ToList();
            // The array has one extra slot: for two given assemblies its length is 3, and index 2
            // holds the executing assembly.
            this.Assemblies = new Assembly[list.Count + 1];
            list.CopyTo(this.Assemblies, 0);
            this.Assemblies[list.Count] = Assembly.GetExecutingAssembly();
        }

        public static DesignerConfig Load()
        {
            DesignerConfig result = new DesignerConfig();

            Assembly assembly = Assembly.GetAssembly(typeof(FlowElement));
            result.Assemblies = new Assembly[] { assembly };
            return result;
        }
    }
}
