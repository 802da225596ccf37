/*
 * Base user control whose SetUp does nothing here; subclasses override it to receive the globals
 * dictionary.
 */
using System.Collections.Generic;
using System.Windows.Controls;
namespace ReflectionStudio.Components.UserControls
{
    public class DocumentBase : UserControl
    {
        public virtual void SetUp(Dictionary<string, object> dicParamater)
        {
        }
    }
}
