namespace SelbeTro.WebService.Client {
  /// <summary>
  /// A client of the web service: the host it talks to and the account (and public key file for
  /// the credentials) it logs in with.
  /// </summary>
  public class WsClient {
    string _host;
    string _username;
    string _password;
    string _pubkeyfile;

    public WsClient( string host, string username, string password ) : this( host, username, password, null ) {
    }

    public WsClient( string host, string username, string password, string pubkeyfile ) {
      _host = host;
      _username = username;
      _password = password;
      _pubkeyfile = pubkeyfile;
    }

    public string Host {
      get { return _host; }
    }

    public string UserName {
      get { return _username; }
    }

    public string Password {
      get { return _password; }
    }

    public string PublicKeyFile {
      get { return _pubkeyfile; }
    }
  }
}
