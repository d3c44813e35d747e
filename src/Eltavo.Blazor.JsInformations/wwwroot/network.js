export function initialize(dotNetRef) {
    const notify = () => dotNetRef.invokeMethodAsync("Network.StatusChanged", navigator.onLine);
    window.addEventListener("online", notify);
    window.addEventListener("offline", notify);
    notify();
}

export function isOnline() {
    return navigator.onLine;
}
