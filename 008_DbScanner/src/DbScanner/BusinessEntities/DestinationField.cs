/*
 * Describes one destination field: its name and display label, input type, default value, batch
 * and document header flags, lookup, view, hide and propagation flags, an optional dropdown item
 * list, and a status code with a log message. [Serializable] lets instances pass through .NET
 * serialization.
 */
using System;
using System.Collections.Generic;
using DbScanner.Helpers;

namespace DbScanner.BusinessEntities
{
    [Serializable]
    public class DestinationField
    {
        public string FieldName { get; set; }
        public string DisplayName { get; set; }
        public FieldInputType InputType { get; set; }
        public string DefaultValue { get; set; }
        public bool BatchHeader { get; set; }
        public bool DocumentHeader { get; set; }
        public bool PassedServerLookup { get; set; }
        public bool DisableOnViewScreen { get; set; }
        public bool Hide { get; set; }
        public bool DataPropagation { get; set; }
        public List<DropdownItem> ItemList { get; set; }
        public int FieldlStatus { get; set; }
        public string FieldLogMsg { get; set; }
    }
}
