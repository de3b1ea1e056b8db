/*
 * Collects form fields and sends them as a single URL-encoded POST. It returns either the response
 * body or a readable error text.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace FenbeFen
{
	public class PostSubmitter
	{
		private string m_Url;

		/// <summary>
		/// Setting the same field twice keeps only the last value.
		/// </summary>
		public void Add(string feld, string wert)
		{
			m_Values[feld] = wert; 
		}

		private Dictionary<string, string> m_Values = new Dictionary<string, string>();

        public PostSubmitter(string url)
		{
			m_Url = url;
		}

 
		/// <summary>
		/// Blocks the calling thread until the response arrives or the 10 second timeout runs out.
		/// ok is only ever set to true, on a success status, so the caller must pass false and use
		/// it to tell the body apart from an error message.
		/// </summary>
		public string Post (ref bool ok)
		{
            try
            {
				using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
				{
					client.Timeout = TimeSpan.FromSeconds(10);
					var content = new System.Net.Http.FormUrlEncodedContent(m_Values);
					var response = client.PostAsync(m_Url, content).GetAwaiter().GetResult();

					if (response.IsSuccessStatusCode)
					{
						ok = true;
						return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
					}
					else
					{
						return $"{(global::FenbeFen.Properties.Resources.PostSubmitterGenericErrorMessage)}\n{response.ReasonPhrase}";
					}
				}
			}
            catch (System.Net.Http.HttpRequestException e)
            {
				// A protocol or trust failure in the inner WebException gets its own message. Any
				// other request failure reports the inner exception's message, or the outer one
				// when there is none.
				if (e.InnerException is WebException webException)
				{
					if (webException.Status == WebExceptionStatus.ProtocolError)
					{
						return global::FenbeFen.Properties.Resources.PostSubmitterProtocolError;
					}
					else if (webException.Status == WebExceptionStatus.TrustFailure)
					{
						return global::FenbeFen.Properties.Resources.PostSubmitterTrustFailure;
					}
				}
				if (e.InnerException != null)
				{
					return $"{(global::FenbeFen.Properties.Resources.PostSubmitterGenericErrorMessage)}\n{e.InnerException.Message}";
				}
				else
				{
					return $"{(global::FenbeFen.Properties.Resources.PostSubmitterGenericErrorMessage)}\n{e.Message}";
				}
            }
            catch (Exception ex)
			{
                // Any other exception, including a timeout cancellation, ends up here with its
                // message.
                return $"{(global::FenbeFen.Properties.Resources.PostSubmitterGenericErrorMessage)}\n{ex.Message}";
            }


        }
	}
}
