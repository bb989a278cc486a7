// Stand-in for the Facebook SDK for Unity: the sign-in dialog asks on the console for the account as
// "name, email" (a blank line cancels) and FB.API answers "/me?fields=..." for that account. Nothing is sent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);
public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public string Text;
	public string Error;
}

public static class FB
{
	private static HideUnityDelegate hide;
	private static Dictionary<string,string> account;

	public static bool IsLoggedIn
	{
		get{return account!=null;}
	}

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
	{
		hide=onHideUnity;
		onInitComplete();
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		hide(false);
		Console.WriteLine("Facebook sign-in ("+scope+"): type \"name, email\", or a blank line to cancel");
		string[] typed=(Console.ReadLine()??"").Split(',');
		account=null;
		if(typed.Length>1)
		{
			string email=typed[1].Trim();
			// the same email always gives the same id
			string id=(BitConverter.ToUInt64(SHA256.HashData(Encoding.UTF8.GetBytes(email.ToLowerInvariant())),0)%1000000000000000).ToString();
			account=new Dictionary<string,string>{{"id",id},{"name",typed[0].Trim()},{"email",email}};
		}
		hide(true);
		callback(new FBResult{Text=account==null?"{\"cancelled\":true}":"{\"user_id\":\""+account["id"]+"\"}"});
	}

	/// <summary>
	/// Ignores method, whereas the SDK's FB.API sends the request with it.
	/// </summary>
	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback)
	{
		string[] parts=query.Split("?fields=");
		if(account==null || parts[0]!="/me")
		{
			callback(new FBResult{Error=account==null?"not signed in":"unknown path "+parts[0]});
			return;
		}
		string[] fields=parts.Length>1?parts[1].Split(','):new string[0];
		callback(new FBResult{Text=JsonSerializer.Serialize(fields.Where(account.ContainsKey).ToDictionary(f=>f,f=>account[f]))});
	}
}

namespace Facebook
{
	public enum HttpMethod
	{
		GET,
		POST,
		DELETE
	}
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			// Gives JsonElement values and takes only a JSON object, unlike MiniJSON, which
			// returns plain strings, numbers, lists and dictionaries.
			return JsonSerializer.Deserialize<Dictionary<string,JsonElement>>(json);
		}
	}
}
