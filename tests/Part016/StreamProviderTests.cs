/*
 * Drives three stream providers the way a renderer does and checks what each keeps afterwards. The
 * memory provider keeps the primary stream readable after it is closed. The file provider names
 * its files around one that already exists and deletes only its own on error. The MHT provider
 * gathers an HTML part and an image into one MIME document, written to another provider.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using GrapeCity.ActiveReports.Extensibility.Rendering.IO;
using GrapeCity.ActiveReports.Rendering.IO;
using GrapeCity.ActiveReports.Rendering.IO.Mht;
using Xunit;

namespace Tests.Part016
{
	public class StreamProviderTests
	{
		// Writes as the renderers do: take the primary stream or create it, write, close.
		private static void Render(StreamProvider streams, string text)
		{
			using (var stream = (streams.GetPrimaryStream() ?? streams.CreatePrimaryStream("application/pdf", ".pdf")).OpenStream())
			{
				var bytes = Encoding.ASCII.GetBytes(text);
				stream.Write(bytes, 0, bytes.Length);
			}
		}

		[Fact]
		public void MemoryProviderGivesBackThePrimaryStreamAfterTheRendererClosedIt()
		{
			var provider = new MemoryStreamProvider();
			Render(provider, "%PDF-1.4");
			var copy = new MemoryStream();
			provider.GetPrimaryStream().OpenStream().CopyTo(copy);
			Assert.Equal("%PDF-1.4", Encoding.ASCII.GetString(copy.ToArray()));
			Assert.EndsWith(".pdf", provider.GetPrimaryStream().Uri.OriginalString);
		}

		[Fact]
		public void FileProviderWritesPrimaryAndLinkedStreamsAndRemovesThemOnError()
		{
			var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "p016-" + Guid.NewGuid().ToString("N")));
			try
			{
				// Because out.pdf already exists, the provider is expected to write its primary
				// stream to out_00.pdf and to leave this file alone, even after CleanUpOnError.
				File.WriteAllText(Path.Combine(dir.FullName, "out.pdf"), "taken");
				var provider = new FileStreamProvider(dir, "out");
				Render(provider, "primary");
				using (var image = provider.CreateSecondaryStream("img1", "image/png", "png").OpenStream())
				{
					image.WriteByte(42);
				}
				Assert.Throws<InvalidOperationException>(() => provider.CreatePrimaryStream("application/pdf", ".pdf"));
				Assert.Equal("primary", File.ReadAllText(Path.Combine(dir.FullName, "out_00.pdf")));
				// The secondary file name is the base name, the stream name and the extension
				// joined: "out" + "img1" + ".png".
				Assert.Equal(new byte[] { 42 }, File.ReadAllBytes(Path.Combine(dir.FullName, "outimg1.png")));
				Assert.Equal("taken", File.ReadAllText(Path.Combine(dir.FullName, "out.pdf")));

				provider.CleanUpOnError();
				Assert.Equal(new[] { "out.pdf" }, dir.GetFiles().Select(f => f.Name));
			}
			finally
			{
				dir.Delete(true);
			}
		}

		[Fact]
		public void MhtProviderWritesOneMimeDocumentWithEveryPart()
		{
			var mht = new MhtStreamProvider("report");
			using (var writer = new StreamWriter(mht.CreatePrimaryStream("text/html", ".htm").OpenStream()) { AutoFlush = true })
			{
				// The secondary stream's Uri goes into the HTML, and the finished document is
				// expected to show it as a cid: reference, with the equals sign quoted-printable
				// encoded as =3D.
				writer.Write("<img src=\"" + mht.CreateSecondaryStream("logo.png", "image/png", ".png").Uri + "\">");
			}
			mht.GetSecondaryStreams()[0].OpenStream().Write(new byte[] { 1, 2, 3 }, 0, 3);
			var output = new MemoryStreamProvider();
			mht.Finish(output);

			var text = new StreamReader(output.GetPrimaryStream().OpenStream()).ReadToEnd();
			var boundary = text.Split('"')[1];
			Assert.StartsWith("Content-Type: multipart/related;", text);
			Assert.Contains("MIME-Version: 1.0", text);
			Assert.Contains("Subject: report", text);
			// Splitting on "--" plus the boundary and subtracting one counts its uses: one before
			// each of the two parts and one in the closing delimiter, 3 in all.
			Assert.Equal(3, text.Split(new[] { "--" + boundary }, StringSplitOptions.None).Length - 1);
			Assert.Contains("<img src=3D\"cid:logo.png\">", text);
			Assert.Contains("Content-ID: logo.png", text);
			// AQID is the Base64 form of the bytes 1, 2 and 3 written to the image stream.
			Assert.Contains("AQID", text);
			Assert.EndsWith("--" + boundary + "--", text.TrimEnd());
			Assert.EndsWith(".mht", output.GetPrimaryStream().Uri.OriginalString);
		}
	}
}
