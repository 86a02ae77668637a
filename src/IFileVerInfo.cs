/// <summary>
/// Read-only string properties describing a file: controller type, version parts, title, comment,
/// path and compatibility identifier.
/// </summary>
public interface IFileVerInfo
{
    string ControllerType { get; }
    string MajorVersion { get; }
    string MinorVersion { get; }
    string Version { get; }
    string Title { get; }
    string Comment { get; }
    string Path { get; }
    string CompatibilityIdent { get; }
}
