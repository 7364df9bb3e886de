using System;

namespace SelbeTro.WebService.Client {
  /// <summary>
  /// Thrown when an operation of the web service client fails.
  /// </summary>
  public class WebServiceClientException : ApplicationException {
    public WebServiceClientException( string operation, string message )
      : base( "Web service client operation '" + operation + "' failed: " + message ) {
    }
  }
}
