/*
 * Maps a TaskType to a radio button's checked state, with the button's value given as the
 * converter parameter.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using MathTables.Model;

namespace MathTables.ViewModel
{
    public class TaskTypeToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || parameter == null)
                return false;

            // The enum is compared as an integer, so the parameter must be numeric.
            var radioEnum = (int)value;
            int radioValue = int.Parse(parameter.ToString());

            return radioEnum == radioValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || parameter == null)
                return null;

            var checkState = (bool)value;
            var radioButton = parameter.ToString();
            // Enum.Parse also accepts that numeric string, so "2" checked returns the TaskType
            // valued 2; unchecked returns null.
            if (checkState)
                return Enum.Parse(typeof (TaskType), radioButton, true);

            return null;
        }
    }
}
