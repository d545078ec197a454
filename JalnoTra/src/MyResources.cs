/*
 * Fixed English texts for the program's dialogs.
 */
namespace JalnoTra
{
    /// <summary>
    /// 对话框的提示文字
    /// </summary>
    public static class MyResources
    {
        public const string ConnectError = "Cannot connect to the printer.";
        public const string ReciveDataError = "The printer's answer is missing or wrong.";
        public const string SavingSettingOK = "The settings are saved.";
        public const string SavingSettingError = "The settings could not be saved.";
        /// <summary>
        /// PrintTextError and WriteError end in a colon and a space so that a detail can follow.
        /// </summary>
        public const string PrintTextError = "Printing failed: ";
        public const string WriteError = "Writing failed: ";
        public const string sendCodeSuccess = "The command is sent.";
        public const string SNLengthErr = "The SN does not have the set length.";
        public const string factoryInfo = "Manufacturer";
        /// <summary>
        /// noEmpty and tooLong begin with a space and follow a field name such as PN or MN; tooLong
        /// also needs a length after it.
        /// </summary>
        public const string noEmpty = " cannot be empty.";
        public const string tooLong = " is longer than ";
        public const string PN = "Model code";
        public const string MN = "Manufacturer";
    }
}
