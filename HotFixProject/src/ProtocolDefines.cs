/// <summary>
/// Holds a protocol-wide constant: a maximum package length of 4096.
/// </summary>
public class ProtocolDefines
{
	public const int PACKAGE_MAX_LENGTH = 4096;
}
