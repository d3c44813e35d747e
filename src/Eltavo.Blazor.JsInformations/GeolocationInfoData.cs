namespace Eltavo.Blazor.JsInformations
{
    /// <summary>
    /// GeolocationInfoData
    /// </summary>
    public class GeolocationInfoData
    {
        /// <summary>
        /// Latitude
        /// </summary>
        public double? Latitude { get; init; }

        /// <summary>
        /// Longitude
        /// </summary>
        public double? Longitude { get; init; }

        /// <summary>
        /// Accuracy
        /// </summary>
        public double? Accuracy { get; init; }

        /// <summary>
        /// Altitude
        /// </summary>
        public double? Altitude { get; init; }

        /// <summary>
        /// Error
        /// </summary>
        public bool Error { get; init; }

        /// <summary>
        /// Message
        /// </summary>
        public string Message { get; init; } = "";
    }
}
