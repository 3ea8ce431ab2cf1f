/*
 * Stands in for the phone platform's message box: it writes its caption and text to standard
 * output and reads the user's answer as a line from standard input. OK is OK; anything else, or no
 * input, is Cancel.
 */
namespace System.Windows
{
    public enum MessageBoxButton
    {
        OK,
        OKCancel
    }

    public enum MessageBoxResult
    {
        None,
        OK,
        Cancel
    }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine(caption + ": " + messageBoxText);
            return Console.ReadLine() == "OK" ? MessageBoxResult.OK : MessageBoxResult.Cancel;
        }
    }
}
