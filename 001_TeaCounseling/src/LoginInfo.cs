/*
 * Property names match the keys of the reply's JSON; there is one error message for each field
 * sent, plus a general one.
 */
namespace TeaCounseling
{
	//login.php の応答
	public class LoginInfo
	{
		public int status { get; set; }
		public string error_msg { get; set; }
		public string id_error_msg { get; set; }
		public string password_error_msg { get; set; }
		public string device_name_error_msg { get; set; }
		public string device_type_id_error_msg { get; set; }
		public string duid_error_msg { get; set; }
	}
}
