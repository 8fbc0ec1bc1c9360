/*
 * Holds application options; its only member is an empty constructor.
 */
using Welvaza.MiroZa.Database;

namespace Welvaza.MiroZa.AppData
{
    internal class AppOptions
    {
        #region constructor

        public AppOptions()
        {
        }

        #endregion
    }
}
