// Stand-in for the game's survey server: listens on 127.0.0.1 at the port it is given, takes
// POST /isconsumer.php, keeps and prints each entry and answers "Entered data successfully".
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

public class SurveyServer
{
	public List<string> entries=new List<string>();
	private HttpListener listener=new HttpListener();

	public SurveyServer(int port)
	{
		listener.Prefixes.Add("http://127.0.0.1:"+port+"/");
		listener.Start();
	}

	public void Serve()
	{
		while(true)
		{
			HttpListenerContext call=listener.GetContext();
			string entry=new StreamReader(call.Request.InputStream).ReadToEnd();
			bool taken=call.Request.HttpMethod=="POST" && call.Request.Url.AbsolutePath=="/isconsumer.php";
			if(taken)
			{
				entries.Add(entry);
				Console.WriteLine("survey entry: "+WebUtility.UrlDecode(entry));
			}
			call.Response.StatusCode=taken?200:404;
			byte[] answer=Encoding.UTF8.GetBytes(taken?"Entered data successfully":"Not found");
			call.Response.OutputStream.Write(answer,0,answer.Length);
			call.Response.Close();
		}
	}
}
