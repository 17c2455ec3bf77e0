/*
 * Defines small carriers for a message reference and for email status with SMS recipients. Each
 * class turns itself into JSON through ToString and rebuilds itself with its static Parse, both
 * using Newtonsoft.Json. The output of ToString can therefore be passed back to Parse to recreate
 * an equal object.
 */
namespace Shared.Sydero
{
	//encapsulates the reference to the mail sent and/or received
	public class MailReference
	{
		public string uid {get;set;}
		public string folder {get;set;}
		public string type {get;set;}
		public override string ToString ()
		{
			return Newtonsoft.Json.JsonConvert.SerializeObject (this);
		}
		/// <summary>
		/// Parse matches JSON keys to property names, so renaming a property stops previously
		/// stored strings from filling it.
		/// </summary>
		public static MailReference Parse(string input)
		{
			return Newtonsoft.Json.JsonConvert.DeserializeObject<MailReference>(input);
		}
	}
	public class MailReferenceConstants
	{
		public const string header_constant = "MailReference";
		public const string type_reply = "reply";
		public const string type_replyall = "replyall";
		public const string type_forward = "forward";
		public const string type_new = "new";
	}

	//encapsulates the email and sms for sending and receiving
	public class EmailObj
	{
		public int Status { get; set;}
		public SmsObj SmsObj{get;set;}
		public override string ToString ()
		{
			return Newtonsoft.Json.JsonConvert.SerializeObject (this);
		}
		public static EmailObj Parse(string obj)
		{
			return Newtonsoft.Json.JsonConvert.DeserializeObject<EmailObj>(obj);
		}
	}
	public class SmsObj
	{
		/// <summary>
		/// Starts as an empty list, so a newly constructed object always has a list to add to.
		/// Parsing JSON that has an explicit null for Numbers still sets it to null.
		/// </summary>
		public System.Collections.Generic.List<SmsMap> Numbers { get; set; } = new System.Collections.Generic.List<SmsMap>();
		public string Temp {get;set;}
		public override string ToString ()
		{
			return Newtonsoft.Json.JsonConvert.SerializeObject (this);
		}
		public static SmsObj Parse(string obj)
		{
			return Newtonsoft.Json.JsonConvert.DeserializeObject<SmsObj>(obj);
		}
	}
	public class SmsMap
	{
		public string Number { get; set; }
		public string Key {get;set;}
		public override string ToString ()
		{
			return Newtonsoft.Json.JsonConvert.SerializeObject (this);
		}
		public static SmsMap Parse(string obj)
		{
			return Newtonsoft.Json.JsonConvert.DeserializeObject<SmsMap>(obj);
		}
	}
}
