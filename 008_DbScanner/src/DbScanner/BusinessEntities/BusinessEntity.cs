/*
 * Serializable data holders for dropdown entries and for destination tables with their fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DbScanner.BusinessEntities
{
    [Serializable]
    public class DropdownItem
    {
        public string Value { get; set; }
        public bool IsDefault { get; set; }
        public int Order { get; set; }
    }

    [Serializable]
    public class DestinationTable
    {
        private string m_DisplayName;

        public string TableName { get; set; }
        public string DisplayName
        {
            // The getter falls back to TableName when no display name is set. Assigning "" also
            // reverts it to the table name.
            get { return string.IsNullOrEmpty(m_DisplayName) ? TableName : m_DisplayName; }
            set { m_DisplayName = value; }
        }
        public List<DestinationField> Fields { get; set; }
    }
}
