using System.Windows;

namespace Salary.Pages.Database;

public partial class TelegramCode
{
    public int Code { get; private set; }

    public TelegramCode()
    {
        InitializeComponent();
    }

    private void BtnOK_Click(object sender, RoutedEventArgs e)
    {
        // An empty input leaves Value null, so the dialog stays open. The cast also drops any
        // fraction.
        if (NumericInputNo.Value is not { } value)
            return;
        Code = (int)value;
        // The caller should read Code only after the dialog returns true.
        DialogResult = true;
        Close();
    }

    private void BtnCancel_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = false;
        Close();
    }
}
