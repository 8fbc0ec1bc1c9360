using System;

namespace Welvaza.MiroZa.Events
{
  /// <summary>
  /// MessagesChanged event is raised if the messages are changed
  /// </summary>
  [Serializable]
  public class MessagesChangedEventArgs : EventArgs
  {
    /// <summary>
    /// Holds the text given to the constructor, which may be null.
    /// </summary>
    public string Message;

    public MessagesChangedEventArgs(string message)
    {
      Message = message;
    }
  }
}
