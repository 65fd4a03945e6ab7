/*
 * This is the base for process designer elements; its constructor gives each element an empty
 * multilingual Name, so Name is non-null until reassigned.
 */
namespace Kingdee.BOS.IBPM.Model.Element
{
    /// <summary>
    /// 流程设计元素基类
    /// </summary>
    public abstract class BaseElement
    {
        public BaseElement()
        {
            this.Name = new LocaleValue();
        }

        /// <summary>
        /// 名称(多语言)
        /// </summary>
        public LocaleValue Name { get; set; }
    }
}
