/// <summary>
/// Connection states in order: unconfigured 0, disconnected 1, connecting 2, connected 3.
/// </summary>
public enum GPConnectionState
{
	STATE_UNCONFIGURED = 0, 
	STATE_DISCONNECTED = 1,
	STATE_CONNECTING = 2,
	STATE_CONNECTED = 3
}
