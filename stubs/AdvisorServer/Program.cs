// Stand-in for the two outside rating sources, on 127.0.0.1:8088 (or the port given as the first
// argument), both answered from ratings.txt beside the program:
// - the ESRB site's search page: GET .../ratings/search.jsp?title=&publisher= (reached as an HTTP
//   proxy, http_proxy=http://localhost:8088) lists the games whose name and publisher contain
//   the words asked, as result rows in the layout ESRBManager reads;
// - the WelteDor advisor web service: SOAP 1.1 POSTs of GetESRBRating(Ex) and
//   GetESRBGameDetail(Ex), which rate a game whose name equals the title, product, folder or
//   file name sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml;

namespace AdvisorServer
{
	internal class Program
	{
		private const string AdvisorNamespace = "http://www.advisor-vendor.example/weltedoradvisor/";
		private static readonly string[] Codes = { "EC", "E", "E10+", "T", "M", "AO" };
		private static readonly List<string[]> Games = new List<string[]>();

		private static void Main(string[] args)
		{
			foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ratings.txt")))
				if (line.Length > 0 && !line.StartsWith("#"))
					Games.Add(line.Split('\t'));

			TcpListener listener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 8088);
			listener.Start();
			Console.WriteLine("Listening on " + listener.LocalEndpoint);
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				ThreadPool.QueueUserWorkItem(delegate { Serve(client); });
			}
		}

		private static void Serve(TcpClient client)
		{
			using (client)
			using (NetworkStream stream = client.GetStream())
			{
				string requestLine = ReadLine(stream);
				int length = 0;
				string header;
				while ((header = ReadLine(stream)).Length > 0)
					if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
						length = int.Parse(header.Substring(15).Trim());
				byte[] body = new byte[length];
				for (int read = 0; read < length; )
					read += stream.Read(body, read, length - read);

				string[] parts = requestLine.Split(' ');
				string type = "text/html";
				string answer;
				if (parts[0] == "POST")
				{
					type = "text/xml; charset=utf-8";
					answer = Advise(Encoding.UTF8.GetString(body));
				}
				else
					answer = Search(new Uri(new Uri("http://localhost/"), parts[1]));

				byte[] content = Encoding.UTF8.GetBytes(answer);
				// Every answer is 200 OK with Connection: close, so each connection carries one
				// request. This stub never sends a SOAP fault, whereas a SOAP 1.1 service reports
				// faults with HTTP status 500.
				byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: " + type + "\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(head, 0, head.Length);
				stream.Write(content, 0, content.Length);
			}
		}

		private static string ReadLine(Stream stream)
		{
			StringBuilder line = new StringBuilder();
			int c;
			while ((c = stream.ReadByte()) >= 0 && c != '\n')
				if (c != '\r')
					line.Append((char)c);
			return line.ToString();
		}

		private static bool Contains(string text, string words)
		{
			return words == null || text.IndexOf(words.Trim(), StringComparison.OrdinalIgnoreCase) >= 0;
		}

		/// <summary>
		/// The ESRB search page: one result row per matching game.
		/// </summary>
		private static string Search(Uri url)
		{
			string title = HttpUtility.ParseQueryString(url.Query)["title"];
			string publisher = HttpUtility.ParseQueryString(url.Query)["publisher"];
			StringBuilder page = new StringBuilder("<html><body><table>\n");
			int row = 0;
			foreach (string[] game in Games)
			{
				if (title == null || title.Trim().Length == 0 || !Contains(game[0], title) || !Contains(game[1], publisher))
					continue;
				page.Append("<tr class=\"" + (row++ % 2 == 0 ? "odd" : "even") + "SearchResultRow\">\n");
				page.Append("<td>" + game[0] + "</td>\n<td>" + game[1] + "</td>\n<td class=\"rating\">" + game[2] + "</td>\n");
				page.Append("<td>" + game[3] + "</td>\n<td>" + game[4] + "</td>\n</tr>\n");
			}
			return page.Append("</table></body></html>\n").ToString();
		}

		/// <summary>
		/// The advisor's SOAP operations.
		/// </summary>
		private static string Advise(string request)
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(request);
			XmlNamespaceManager names = new XmlNamespaceManager(document.NameTable);
			names.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");
			XmlElement operation = (XmlElement)document.SelectSingleNode("/soap:Envelope/soap:Body/*", names);

			string[] game = null;
			foreach (string field in new[] { "title", "productName", "directoryName", "fileName" })
			{
				XmlNode node = operation[field, AdvisorNamespace];
				string value = node == null ? "" : Path.GetFileNameWithoutExtension(node.InnerText.Trim());
				foreach (string[] candidate in Games)
					if (game == null && value.Length > 0 && string.Equals(candidate[0], value, StringComparison.OrdinalIgnoreCase))
						game = candidate;
			}

			string result;
			if (game == null)
				result = "<" + operation.LocalName + "Result xsi:nil=\"true\" />";
			else if (operation.LocalName.StartsWith("GetESRBRating"))
				result = "<" + operation.LocalName + "Result>" + Array.IndexOf(Codes, game[2]) + "</" + operation.LocalName + "Result>";
			else
				result = "<" + operation.LocalName + "Result><Name>" + SecurityElement.Escape(game[0]) + "</Name><Publisher>" + SecurityElement.Escape(game[1])
					+ "</Publisher><Rating>" + SecurityElement.Escape(game[2]) + "</Rating><Content>" + SecurityElement.Escape(game[3])
					+ "</Content><Platforms>" + SecurityElement.Escape(game[4]) + "</Platforms><Exact>true</Exact></" + operation.LocalName + "Result>";

			return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" "
				+ "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><soap:Body><" + operation.LocalName + "Response xmlns=\"" + AdvisorNamespace + "\">"
				+ result + "</" + operation.LocalName + "Response></soap:Body></soap:Envelope>";
		}
	}
}
