/*
 * Holds one notification record as settable properties over private fields, with no logic of its
 * own; every value stays at its default until a caller sets it.
 */
using System;

namespace NaviStudioCommon
{
	/// <summary>
	/// Runtime serialization records the private fields below rather than the properties, so
	/// renaming or retyping a field changes the serialized form.
	/// </summary>
	[Serializable]
	public class CompleteNotifyData                                                                                                      
	{
		/// <summary>
		/// Leaves every field at its default: the byte and uint values are 0, dtTime is
		/// DateTime.MinValue, and both strings are null.
		/// </summary>
		public CompleteNotifyData()
		{
		}

		public byte byDataKind
		{
			get { return _byDataKind; }
			set { _byDataKind = value; } 
		}

		public byte byDataKindDetail
		{
			get { return _byDataKindDetail; }
			set { _byDataKindDetail = value; }
		}

		public DateTime dtTime
		{
			get { return _dtTime;}
			set{ _dtTime = value;}
		}

		public string strVersion
		{
			get { return _strVersion;}
			set{ _strVersion = value;}
		}

		public byte byCompleteType
		{
			get { return _byCompleteType;}
			set{ _byCompleteType = value;}
		}

		public uint uiCCID
		{
			get { return _uiCCID; }
			set { _uiCCID = value; }
		}

		public string strDeviceNo
		{
			get { return _strDeviceNo;}
			set{ _strDeviceNo = value;}
		}

		public uint unMapVer
		{
			get { return _unMapVer; }
			set { _unMapVer = value; }
		}

		private byte _byDataKind;
		private byte _byDataKindDetail;
		private DateTime _dtTime;
		private string _strVersion;
		private byte _byCompleteType;
		private uint _uiCCID;
		private string _strDeviceNo;
		private uint _unMapVer;
	}
}
