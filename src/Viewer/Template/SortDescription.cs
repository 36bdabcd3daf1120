/*
 * Holds the sort direction of a template node and tells listeners through INotifyPropertyChanged,
 * raising the event only when the direction actually changes.
 */
using System.ComponentModel;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Viewer.Template
{
    /// <summary>
    /// How the items of a template node are sorted; raises PropertyChanged when changed.
    /// </summary>
    [DebuggerDisplay("Direction:{Direction}")]
    public sealed class SortDescription : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied to a local first, so a handler removed on another thread
            // between the null check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SortDirections m_direction;

        /// <summary>
        /// Starts unsorted.
        /// </summary>
        public SortDescription()
        {
            m_direction = SortDirections.None;
        }

        public SortDirections Direction
        {
            [DebuggerStepThrough] get { return m_direction; }
            set
            {
                // Assigning the current direction returns before the event, so setting None on a
                // new instance notifies no one.
                if (m_direction == value)
                    return;
                m_direction = value;
                OnPropertyChanged("Direction");
            }
        }
    }
}
