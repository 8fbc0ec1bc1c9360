using System;
namespace Welvaza.MiroZa.Events
{
  /// <summary>
  /// EventArgs to descripe the project changes
  /// ProjectChanged will be raised if the state of the project has been changed
  /// </summary>
  public class ProjectChangedEventArgs : EventArgs
  {
    /// <summary>
    /// The project name
    /// </summary>
    public string ProjectName;
    /// <summary>
    /// New instance
    /// </summary>
    public ProjectChangedEventArgs()
    {
      // Starts empty rather than null, so handlers can use the name without a null check.
      ProjectName = string.Empty;
    }
  }
}
