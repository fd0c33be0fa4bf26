namespace SyteLio {
  using System;
  using System.Web.Services.Protocols;

  /// <summary>
  /// Base of the routed proxies. The NoException* calls hand straight on to the SOAP client, so a
  /// WebException reaches the proxy, which refreshes its end points and tries once more.
  /// </summary>
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public class CDSSoapHttpClientProtocol : SoapHttpClientProtocol {

    protected object[] NoExceptionInvoke(string methodName, object[] parameters) {
      return Invoke(methodName, parameters);
    }

    protected IAsyncResult NoExceptionBeginInvoke(string methodName, object[] parameters, AsyncCallback callback, object asyncState) {
      return BeginInvoke(methodName, parameters, callback, asyncState);
    }

    protected object[] NoExceptionEndInvoke(IAsyncResult asyncResult) {
      return EndInvoke(asyncResult);
    }

    protected void NoExceptionInvokeAsync(string methodName, object[] parameters, System.Threading.SendOrPostCallback callback, object userState) {
      InvokeAsync(methodName, parameters, callback, userState);
    }

    protected virtual void Refresh() {
    }
  }
}
