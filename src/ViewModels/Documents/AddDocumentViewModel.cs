/*
 * Bindable state for adding a document: the document being edited, a progress value and a busy
 * flag, each stored through the base class's SetProperty after an equality check.
 */
using Salary.Classes;
using System;

namespace Salary.ViewModels.Documents
{
    class AddDocumentViewModel : ViewModelBase
    {
        /// <summary>
        /// Lets code outside the class raise a change notification for any property name, for
        /// example after editing fields inside Document, which do not pass through these setters.
        /// </summary>
        public void Property(string property)
        {
            OnPropertyChanged(property);
        }
        public bool Waiting
        {
            get { return _Waiting; }
            set
            {
                if (_Waiting == value)
                {
                    return;
                }
                else
                {
                    SetProperty(ref _Waiting, value);
                }
            }
        }
        private bool _Waiting = false;
        public Salary.Documents Document
        {
            get { return _Document; }
            set
            {
                if (object.Equals(_Document, value))
                {
                    return;
                }
                else
                {
                    SetProperty(ref _Document, value);
                }
            }
        }
        private Salary.Documents _Document;

        public double Progress
        {
            get { return _Progress; }
            set
            {
                // Exact double comparison: any difference, however small, counts as a change.
                if (_Progress == value)
                {
                    return;
                }
                else
                {
                    SetProperty(ref _Progress, value);
                }
            }
        }
        private double _Progress;
    }
}
