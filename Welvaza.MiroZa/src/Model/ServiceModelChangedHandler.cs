/*
 * Declares a handler signature taking a sender and the affected FsBaseObject.
 */
using System;
using Welvaza.MiroZa.Database;

namespace Welvaza.MiroZa.Model
{
	public delegate void ServiceModelChangedHandler(Object sender, FsBaseObject fsbo);
}
