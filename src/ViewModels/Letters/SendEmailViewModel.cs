/*
 * Holds the fields of an outgoing email. Data annotations make the recipient, subject and body
 * required, with Persian display names and messages, and also require Email to be a valid address
 * format. Attachments starts as an empty collection.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using Salary.Classes.Letters.Mail;

namespace Salary.ViewModels.Letters
{
	class SendEmailViewModel : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		[DisplayName(@"ایمیل گیرنده")]
		[Required(ErrorMessage = @"{0} نمی تواند خالی باشد")]
		[EmailAddress(ErrorMessage = @"ایمیل نامعتبر است")]
		public string Email { get; set; }

		[DisplayName(@"عنوان ایمیل")]
		[Required(ErrorMessage = @"{0} نمی تواند خالی باشد")]
		public string Subject { get; set; }

		[DisplayName(@"متن ایمیل")]
		[Required(ErrorMessage = @"{0} نمی تواند خالی باشد")]
		public string MailText { get; set; }

		/// <summary>
		/// Initialized here so bindings and additions never find it null.
		/// </summary>
		public ObservableCollection<Attachmets> Attachments { get; set; } = new ObservableCollection<Attachmets>();

		public bool Waiting { get; set; }
	}
}
