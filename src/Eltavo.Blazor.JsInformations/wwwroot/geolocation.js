export function getCurrentPosition() {
    return new Promise(resolve => {
        if (!navigator.geolocation) {
            resolve({ error: true, message: "Geolocation is not supported by this browser." });
            return;
        }
        navigator.geolocation.getCurrentPosition(
            position => resolve({
                latitude: position.coords.latitude,
                longitude: position.coords.longitude,
                accuracy: position.coords.accuracy,
                altitude: position.coords.altitude,
                error: false,
                message: ""
            }),
            error => resolve({ error: true, message: error.message }));
    });
}
