/*
 * Four log source names, numbered 0 to 3 in declared order.
 */
namespace BRAVEDOR.Common
{
    public enum LogFileSourceName
    {
        UploadServiceHost,
        ProcessUploadServiceHost,
        ProfileUploadService,
        ProcessProfileUploadService,
    }
}
