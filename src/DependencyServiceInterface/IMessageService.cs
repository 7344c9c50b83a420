/*
 * Declares long and short alerts that view models fetch through DependencyService.
 */
namespace WiFiToQR.DependencyServiceInterface
{
    public interface IMessageService
    {
        void LongAlert(string message);
        void ShortAlert(string message);
    }
}
