/*
 * Driving-directions contract with Waze and Google Maps availability checks, navigation to a
 * latitude/longitude in each app, and opening an app by id.
 */
namespace lanvaNix.Services
{
    public interface IDrivingDirectionsService
    {
        bool IsWazeAvailable { get; }
        bool IsGoogleMapsAvailable { get; }

        void NavigateWithWazeTo(double latTo, double longTo);

        void NavigateWithGoogleMapsTo(double latTo, double longTo);

        void OpenRoadAssitanceApp(string id);
    }
}
