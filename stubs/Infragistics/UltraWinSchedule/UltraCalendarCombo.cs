// Stand-in for Infragistics.Win.UltraWinSchedule (third-party UI library): the calendar combo is a WinForms
// DateTimePicker; the calendar types exist for the names the code imports.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule
{
    public enum CalendarView { Day, Week, Month }

    public partial class UltraCalendar : MonthCalendar
    {
    }

    public partial class UltraCalendarCombo : DateTimePicker, ISupportInitialize
    {
        public UltraCalendarCombo()
        {
            DateButtons = new DateButtonsCollection();
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        public bool AllowMonthPopup { get; set; }

        public bool AutoSelect { get; set; }

        public DateButtonsCollection DateButtons { get; private set; }

        public int NonAutoSizeHeight { get; set; }

        public string NullDateLabel { get; set; }
    }

    public partial class DateButtonsCollection
    {
        private readonly List<CalendarCombo.DateButton> buttons = new List<CalendarCombo.DateButton>();

        internal DateButtonsCollection()
        {
        }

        /// <summary>
        /// Date buttons added here are only stored and never shown, unlike Infragistics, which
        /// shows them in the drop-down.
        /// </summary>
        public void Add(CalendarCombo.DateButton button)
        {
            buttons.Add(button);
        }
    }
}

namespace Infragistics.Win.UltraWinSchedule.CalendarCombo
{
    public partial class DateButton
    {
    }
}
