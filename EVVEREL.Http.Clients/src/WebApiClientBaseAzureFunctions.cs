using EVVEREL.Http.Clients.Ifaces;

namespace EVVEREL.Http.Clients
{
	/// <summary>
	/// Azure Function 客户端的请求客户端的基类。
	/// </summary>
	public class WebApiClientBaseAzureFunctions : WebApiClientBase
	{
		/// <summary>
		/// 创建请求客户端的新的基类的实例。
		/// </summary>
		/// <param name="strWebApiBaseUrl"></param>
		/// <param name="strFunctionKey"></param>
		/// <param name="errorHandler"></param>
		public WebApiClientBaseAzureFunctions(string strWebApiBaseUrl, string strFunctionKey, IHttpClientErrorHandler errorHandler = null)
			: base(strWebApiBaseUrl, new HttpClientHandleFactoryAzureFunctions(strFunctionKey), errorHandler)
		{
		}
	}
}
