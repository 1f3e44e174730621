using EVVEREL.Patterns;
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;

namespace EVVEREL.Http.Clients
{
	/// <summary>
	/// Web API 客户端抛出的请求异常。
	/// </summary>
	public class WebApiClientException : Exception
	{
		private HttpErrorData m_errorData;
		private string m_strMessage;

		/// <summary>
		/// HTTP 响应状态码。
		/// </summary>
		public HttpStatusCode StatusCode { get; private set; }

		/// <summary>
		/// 服务端返回的异常类型。
		/// </summary>
		public string ServerExceptionType { get; private set; }

		/// <summary>
		/// 使用指定的 HTTP 状态码和 HTTP 响应消息内容创建异常的新实例。
		/// </summary>
		/// <param name="statusCode">HTTP 的异常状态码。</param>
		/// <param name="strReasonPhrase">HTTP 的异常响应消息。</param>
		public WebApiClientException(HttpStatusCode statusCode, string strReasonPhrase)
		{
			// This constructor leaves ServerExceptionType null and ToString uses the base format.
			this.StatusCode = statusCode;
			m_strMessage = strReasonPhrase;
		}

		/// <summary>
		/// 使用指定的 HTTP 状态码和 HTTP 响应消息内容创建异常的新实例。
		/// </summary>
		/// <param name="statusCode">HTTP 的异常状态码。</param>
		/// <param name="errorData">HTTP 的异常数据。</param>
		public WebApiClientException(HttpStatusCode statusCode, HttpErrorData errorData)
		{
			Ensure.ParamNotNull(errorData, nameof(errorData));

			this.StatusCode = statusCode;
			this.ServerExceptionType = errorData.ExceptionType;
			// A server's ExceptionMessage takes priority; Message is used only when
			// ExceptionMessage is null, so an empty but non-null ExceptionMessage still wins.
			m_strMessage = errorData.ExceptionMessage ?? errorData.Message;
			m_errorData = errorData;
		}

		/// <summary>
		/// 获取描述当前异常的消息。
		/// </summary>
		public override string Message => m_strMessage;

		/// <summary>
		/// 创建并返回一个表示异常完整字符串的字符串。
		/// </summary>
		/// <returns>异常完整的字符串表示形式。</returns>
		public override string ToString()
		{
			// Without server error data this falls back to the default Exception text, which reads
			// the overridden Message.
			if (m_errorData == null) { return base.ToString(); }

			// Message, ExceptionMessage and MessageDetail are each added on their own line in this
			// order, and blank ones are skipped; the stack trace is not included.
			StringBuilder sb = new StringBuilder();
			if (!String.IsNullOrWhiteSpace(m_errorData.Message))
			{
				sb.AppendLine(m_errorData.Message);
			}
			if (!String.IsNullOrWhiteSpace(m_errorData.ExceptionMessage))
			{
				sb.AppendLine(m_errorData.ExceptionMessage);
			}
			if (!String.IsNullOrWhiteSpace(m_errorData.MessageDetail))
			{
				sb.AppendLine(m_errorData.MessageDetail);
			}
			return sb.ToString();
		}

	}
}
