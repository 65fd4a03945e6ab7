/*
 * Builds the shared serialize binder from the default designer assemblies, then records that this
 * has been done.
 */
namespace Kingdee.BOS.IBPM.Core
{
    public class IBPMLoader
    {
        public static bool IsInitialized { get; private set; }

        public static void Initialize()
        {
            DesignerConfig config = DesignerConfig.Load();
            IBPMSerializeBinder.InitializeBinder(config.Assemblies);
            IsInitialized = true;
        }
    }
}
