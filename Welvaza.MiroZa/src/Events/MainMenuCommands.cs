/*
 * Provides three routed UI commands that switch the automatic save, backup and ETB modes from the
 * main menu. The static constructor creates each command once. Every read of a property therefore
 * returns the same instance, which menu items and command bindings can share.
 */
using System.Windows.Input;

namespace Welvaza.MiroZa.Events
{
  /// <summary>
  /// Some commands for the main menu
  /// </summary>
  public static class MainMenuCommands
  {
    private static RoutedUICommand  setautosavemode;
    private static RoutedUICommand  setautobackupmode;
    private static RoutedUICommand  setautoetbmode;
    /// <summary>
    /// Check main menu command
    /// </summary>
    static  MainMenuCommands()
    {
      // The arguments are the display text, the command name and the owning type.
      setautosavemode = new RoutedUICommand("AutoSpeichern", "SetAutoSave", typeof(MainMenuCommands));
      setautobackupmode = new RoutedUICommand("AutoBackup", "SetAutoBackup", typeof(MainMenuCommands));
      setautoetbmode = new RoutedUICommand("AutoETB", "SetAutoEtb", typeof(MainMenuCommands));
    }

    public static RoutedUICommand SetAutoSaveMode
    {
      get
      {
        return setautosavemode;
      }
    }

    public static RoutedUICommand SetAutoBackupMode
    {
      get
      {
        return setautobackupmode;
      }
    }

    public static RoutedUICommand SetAutoEtbMode
    {
      get
      {
        return setautoetbmode;
      }
    }
  }
}
