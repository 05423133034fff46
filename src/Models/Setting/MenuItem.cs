/*
 * Named menu entry holding tree items; its setters raise no notifications.
 */
using DraraDor.Utils.Mvvm;
using System.Collections.Generic;

namespace DraraDor.Models.Setting
{
    public class MenuItem : ObservableObject
    {
        public string Name { get; set; }

        public List<TreeItem> TreeItems { get; set; }
    }
}
