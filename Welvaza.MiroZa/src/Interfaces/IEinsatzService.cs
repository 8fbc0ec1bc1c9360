/*
 * Defines the duplex WCF contract through which a client reads FsBaseObject data, sends edits and
 * receives change notifications on the same session. Reads come back as Get results, while edits
 * go out as one-way calls. Concurrent edits are coordinated through integer-indexed locks, and the
 * service reaches the client through IEinsatzServiceCallback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.ServiceModel;
using System.Windows;
using Welvaza.MiroZa.Database;

namespace Welvaza.MiroZa.Interfaces
{
	/// <summary>
	/// SessionMode.Required ties each client to one session, so the binding must support sessions,
	/// and the client's callback channel belongs to that session.
	/// </summary>
	[ServiceContract(CallbackContract = typeof(IEinsatzServiceCallback), SessionMode = SessionMode.Required)]
	public interface IEinsatzService
	{
		[OperationContract]
		FsBaseObject GetRoot();
		[OperationContract]
		FsBaseObject GetPersonal();
		[OperationContract]
		FsBaseObject GetVorlage();
		[OperationContract]
		FsBaseObject GetUnzugeordnet();
		[OperationContract]
		FsBaseObject GetEtb();
		[OperationContract]
		FsBaseObject GetTbb();
		[OperationContract]
		FsBaseObject GetMeldungen();
		[OperationContract]
		FsBaseObject GetLog();
		[OperationContract]
		FsBaseObject GetAuftraege();
		[OperationContract]
		FsBaseObject GetKarte();
		/// <summary>
		/// One-way, so the caller does not wait for the service and gets no result or fault back,
		/// and a failed edit is not reported to the client.
		/// </summary>
		[OperationContract(IsOneWay = true)]
		void AddElement(FsBaseObject newElement, FsBaseObject parentElement);
		[OperationContract(IsOneWay = true)]
		void MoveInTree(FsBaseObject dragnode, FsBaseObject targetnode);
		[OperationContract(IsOneWay = true)]
		void DeleteElement(FsBaseObject delElement);
		[OperationContract(IsOneWay = true)]
		void ReplaceElement(FsBaseObject newObject);

		[OperationContract(IsOneWay = true)]
		void ClearEtb();
		[OperationContract(IsOneWay = true)]
		void ClearMeldungen();
		[OperationContract(IsOneWay = true)]
		void ClearTbb();

		[OperationContract]
		int GetActualIndex();
		[OperationContract]
		int GetNextIndex();

		[OperationContract]
		bool CheckLocked(int Index);
		[OperationContract]
		void LockObject(int Index);
		[OperationContract]
		void UnlockObject(int Index);

		[OperationContract]
		void MoveObjectOnMap(int Index, double longitude, double latitude);

		/// <summary>
		/// The elements travel as an untyped ArrayList, so the serializer accepts only the element
		/// types named here, and any other type fails serialization.
		/// </summary>
		[OperationContract]
		[ServiceKnownType(typeof(TaktischesElement))]
		[ServiceKnownType(typeof(ViewDrawingObject))]
		void ViewObjectsChanged(ArrayList elements);
		[OperationContract]
		[ServiceKnownType(typeof(TaktischesElement))]
		[ServiceKnownType(typeof(ViewDrawingObject))]
		void RemoveViewObjects(ArrayList elements);

		[OperationContract]
		void AddObjectToMap(int Index, int Map, Point location);
		[OperationContract]
		void RemoveObjectFromMap(int Index);

		[OperationContract]
		void LockUpdate();
		[OperationContract]
		void UnLockUpdate();

		[OperationContract]
		bool HasMessages();
		[OperationContract]
		List<String> GetMessages();
		[OperationContract]
		List<String> GetShortMessages();

		[OperationContract]
		bool Subscribe(String password, String name);
		[OperationContract]
		bool Unsubscribe();
	}

	public interface IEinsatzServiceCallback
	{
		[OperationContract]
		String GetName();
		[OperationContract(IsOneWay = true)]
		void SetName(String Name);
		/// <summary>
		/// One-way, so the service does not block on the client here, unlike GetName above, which
		/// waits for the client's reply.
		/// </summary>
		[OperationContract(IsOneWay = true)]
		void ModelChanged(FsBaseObject fsbo);
	}
}
