/*
 * Holds one shared WsClient that Setup creates or replaces and GetDefaultWsClient hands out, so
 * Setup must run first; GetSettingWsClient instead builds a new client on every call from the
 * stored settings.
 */
using System.Runtime.Serialization.Formatters.Binary;

namespace SelbeTro.WebService.Client {
  public class WsClientProvider {
    static WsClient _default;

    public static void Setup( string host, string username, string password ) {
      _default = new WsClient( host, username, password );
    }

    public static void Setup( string host, string username, string password, string pubkeyfile ) {
      _default = new WsClient( host, username, password, pubkeyfile );
    }

    public static WsClient GetDefaultWsClient() {
      if ( _default != null ) {
        return _default;
      }

      // Reached only when no Setup overload has run yet.
      throw new WebServiceClientException( "getDefaultWsClient", "default client is not set up" );
    }

    /// <summary>
    /// Not cached: each call returns a separate client and leaves the shared one untouched.
    /// </summary>
    public static WsClient GetSettingWsClient() {
      return new WsClient(
        WsClientSettings.Default.Host,
        WsClientSettings.Default.UserName,
        WsClientSettings.Default.Password,
        WsClientSettings.Default.PublicKeyFile );
    }

  }

  // Global
  internal class Global {
    public const string MODULE_NAME = "SelbeTro Web Service Client";
    public const string VERSION = "1.0";
    public const string DOTNET_VERSION = "1.1;2.0";
  }
}
