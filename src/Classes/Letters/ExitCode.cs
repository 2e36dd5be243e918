/*
 * Lists exit codes as [Flags]. Each member except Success is a distinct power of two, so codes
 * combine by bitwise OR. For example, FileNotFound | PasswordFailure gives 0x44, and Success (0)
 * means no bit is set.
 */
using System;

namespace Salary.Classes.Letters
{
    [Flags]
    public enum ExitCode : int
    {
        Success = 0x0,
        Failed = 0x01,
        UnknownError = 0x02,
        PasswordFailure = 0x04,
        InvalidArguments = 0x08,
        FileOpenFailure = 0x10,
        UnsupportedFileFormat = 0x20,
        FileNotFound = 0x40,
        DirectoryNotFound = 0x80,
        WorksheetNotFound = 0x100,
        EmptyWorksheet = 0x200,
        PDFProtectedDocument = 0x400,
        ApplicationError = 0x800,
        NoPrinters = 0x1000
    }
}
