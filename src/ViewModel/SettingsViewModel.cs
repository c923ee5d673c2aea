/*
 * Exposes the app's Settings to bindings: the task type and the flags choosing which operations
 * tasks may include, plus GetNextTask, which passes straight through to Settings. Every setter
 * writes to one Settings instance created with the view model, then raises change notifications.
 */
using System.ComponentModel;
using MathTables.Model;

namespace MathTables.ViewModel
{
    public class SettingsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// One Settings per view model; TaskType and the flags are read and written through it,
        /// never cached here.
        /// </summary>
        private Settings _settings = new Settings();

        public TaskType TaskType
        {
            get { return _settings.MathTaskType; }
            set
            {
                // Only TaskType is announced here; AllPropertiesChanged does not cover it.
                _settings.MathTaskType = value;
                RaisePropertyChanged("TaskType");
            }
        }

        public bool IncludeMultiplication
        {
            get { return _settings.IncludeMultiplication; }
            set
            {
                _settings.IncludeMultiplication = value;
                // Each flag setter announces all five flags, so bindings re-read every flag from
                // Settings, whichever of them Settings adjusts in response.
                AllPropertiesChanged();
            }
        }

        public bool IncludeDivision
        {
            get { return _settings.IncludeDivision; }
            set
            {
                _settings.IncludeDivision = value;
                AllPropertiesChanged();
            }
        }

        public bool IncludeAddition
        {
            get { return _settings.IncludeAddition; }
            set
            {
                _settings.IncludeAddition = value;
                AllPropertiesChanged();
            }
        }

        public bool IncludeSubtraction
        {
            get { return _settings.IncludeSubtraction; }
            set
            {
                _settings.IncludeSubtraction = value;
                AllPropertiesChanged();
            }
        }

        public bool IncludeAll
        {
            get { return _settings.IncludeAll; }
            set
            {
                _settings.IncludeAll = value;
                AllPropertiesChanged();
            }
        }

        public void AllPropertiesChanged()
        {
            RaisePropertyChanged("IncludeMultiplication");
            RaisePropertyChanged("IncludeDivision");
            RaisePropertyChanged("IncludeAddition");
            RaisePropertyChanged("IncludeSubtraction");
            RaisePropertyChanged("IncludeAll");
        }

        public MathTask GetNextTask()
        {
            // Task choice and building happen in Settings; this view model adds nothing to it.
            return _settings.GetNextTask();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
