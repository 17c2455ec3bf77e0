/*
 * Makes WebClient requests use the Timeout value for both connecting and read/write whenever it is
 * positive.
 */
namespace Shared.Sydero {
	using global::System;
	using global::System.Net;

	public class TWebClient : WebClient {
		public int Timeout { get; set; }

		protected override WebRequest GetWebRequest(Uri uri) {
			var w = base.GetWebRequest(uri);
			if (Timeout > 0) {
				w.Timeout = Timeout;
				((HttpWebRequest)w).ReadWriteTimeout = Timeout;
			}

			return w;
		}
	}
}
