/*
 * Keeps the web service client's host, user name, password and public key file as user-scoped
 * settings through ApplicationSettingsBase; each property reads and writes its value by name in
 * the base class's settings collection. One shared instance, Default, serves all callers, and
 * Synchronized wraps it so that access from several threads is serialized. Changed values persist
 * only when the inherited Save is called.
 */
namespace SelbeTro.WebService.Client {
  /// <summary>
  /// The user settings of the web service client (host, account and public key file).
  /// </summary>
  public sealed class WsClientSettings : global::System.Configuration.ApplicationSettingsBase {
    private static WsClientSettings defaultInstance = ((WsClientSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new WsClientSettings())));

    public static WsClientSettings Default {
      get { return defaultInstance; }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("localhost:1906")]
    public string Host {
      get { return ((string)(this["Host"])); }
      set { this["Host"] = value; }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string UserName {
      get { return ((string)(this["UserName"])); }
      set { this["UserName"] = value; }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string Password {
      get { return ((string)(this["Password"])); }
      set { this["Password"] = value; }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("public.key")]
    public string PublicKeyFile {
      get { return ((string)(this["PublicKeyFile"])); }
      set { this["PublicKeyFile"] = value; }
    }
  }
}
