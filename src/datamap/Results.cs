using System;
using System.Collections.Generic;

namespace datamap
{
	// register: the candidate's details; "ExtraDetails" in the reply is renamed to "ExtraDetail" before parsing (authdrop.cs)
	public class dataresult
	{
		public int errorCode;
		public UserData data;
	}

	public class UserData
	{
		public string GUID;
		public string First_Name;
		public string Last_Name;
		public string EmailAddress;
		public string Nickname;
		public string Phone;
		public string Password;
		public string Citizenship;
		public ExtraDetail[] ExtraDetail;
	}

	public class ExtraDetail
	{
		public string extraHouseNo;
		public string extraStreetAddress;
		public string extraCity;
		public string extraPostCode;
		public string extraStateProvince;
	}

	// device, interested, CallJob
	public class deviceresult
	{
		public int errorCode;
		public string errorMessage;
		public DeviceData data;
	}

	public class DeviceData
	{
		public string Phone;
	}

	// extradata: the saved ExtraGeneral form as a JSON string
	public class extraresult
	{
		public string data;
	}

	// jobstatus: the candidate's applications
	public class statusresult
	{
		public int errorCode;
		public List<retap> data;
	}

	public class retap
	{
		public int JOBID;
		public int APPLICATIONID;
		public List<RetapStatus> statuses;
	}

	// one step of an application; 8 = cancelled
	public class RetapStatus
	{
		public int status;
	}

	// applyjob, cancelapply
	public class statusresult1
	{
		public int errorCode;
		public string errorMessage;
	}

	// listcvs
	public class cvresult
	{
		public int errorCode;
		public List<CV> data;
	}

	public class CV
	{
		public string name;
		public int ID;
	}

	// messages: the agency's messages; a reply has the ThreadID of the message it answers
	public class extramessage
	{
		public List<MessageItem> data;
	}

	public class MessageItem
	{
		public int ID;
		public PushedMessage PushedMessage;
	}

	public class PushedMessage
	{
		public int? ThreadID;
		public string Message;
	}

	// docgroup: data is null when the candidate has no document group (then doctypes)
	public class DocGroupResult
	{
		public DocumentGroup data;
	}

	public class DocumentGroup
	{
		public List<DocumentGroupType> DocumentGroupTypes;
	}

	public class DocumentGroupType
	{
		public doctype DocType;
	}

	// doctypes
	public class doctyperesult
	{
		public List<doctype> data;
	}

	public class doctype
	{
		public string Title;
		public int Number;
	}

	// documents: size is the signing state (2 = waiting for the candidate's signature)
	public class documentresult
	{
		public List<document> data;
	}

	public class document
	{
		public int ID;
		public int type;
		public int size;
		public string name;
		public string filename;
	}

	// an opportunity offered to the candidate: SubJect "Title*Store<br/>...", Location "address\rTown"
	public class Oppts
	{
		public int ID;
		public string SubJect;
		public string Location;
	}

	// the ExtraGeneral form of agency 3088
	public class NDData
	{
		public string txtFirstName;
		public string txtLastName;
		public string txtEmail;
		public string txtPhoneNo;
		public string txtBuilding;
		public string txtStreet;
		public string txtDistrict;
		public string txtCity;
		public string txtCounty;
		public string txtPostCode;
	}

	// the ExtraGeneral form of agency 3188
	public class SpecData
	{
		public string selJobTitle;
		public string txtFirstName;
		public string txtLastName;
		public string txtEmail;
		public string txtPhoneNo;
		public string txtGOCNumber;
		public string txtBuilding;
		public string txtStreet;
		public string txtDistrict;
		public string txtCity;
		public string txtCounty;
		public string txtPostCode;
	}
}
