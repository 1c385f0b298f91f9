/*
 * Tests the country lookup on first launch, the language select and how texts are read in each
 * language. Serve opens a one-shot HTTP listener on loopback and stores its address in LookupUrl,
 * which the next Launch passes on as GEO_URL and then clears, so Serve must come right before
 * Launch. Each test then checks prefs and on-screen texts against the Language component's
 * entries.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ArabicSupport;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>The country lookup, the language select and the texts in eight languages.</summary>
public class LanguageTests
{
    /// <summary>A lookup server on this machine for the next launch; it answers one request with body, if given.</summary>
    static TcpListener Serve(string body = null)
    {
        // Port 0 makes the system pick a free port, and that port is read back from LocalEndpoint
        // to build the URL.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        LookupUrl = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/json/";
        // Without a body nothing accepts, so a request would only wait in the queue, where Pending
        // can detect it.
        if (body != null) Task.Run(() =>
        {
            using var client = listener.AcceptTcpClient();
            var stream = client.GetStream();
            // Only the request line is read before replying. Content-Length counts characters, so
            // it matches the UTF-8 bytes only for ASCII bodies such as the one used here.
            new StreamReader(stream).ReadLine();
            var reply = Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
            stream.Write(reply, 0, reply.Length);
        });
        return listener;
    }

    /// <summary>
    /// Texts is zero-based while text codes start at 1, so code 1 reads Texts[0].
    /// </summary>
    static Language.lang Entry(int code) => GameObject.FindWithTag("Language").GetComponent<Language>().Texts[code - 1];

    [Fact]
    public void TheFirstLaunchLooksUpTheCountryOnceAndReadsItsTexts()
    {
        // A lookup answering Germany must select language 3 and set LanguageSet so that the lookup
        // is not repeated.
        var listener = Serve("{\"country_name\":\"Germany\"}");
        Launch(("LanguageSet", 0));
        Assert.Equal((3, 1), (Pref("Language"), Pref("LanguageSet")));
        Assert.Equal(Entry(1).germany, Text("PlayText"));
        listener.Stop();

        // The second Launch keeps the default LanguageSet 1, so a false Pending proves no
        // connection was attempted.
        listener = Serve();
        Launch();
        Assert.False(listener.Pending());
        listener.Stop();
    }

    [Fact]
    public void AFailedLookupKeepsEnglishAndIsNotTriedAgain()
    {
        // With no Serve, GEO_URL points at port 9 on loopback, where nothing listens, so the
        // lookup fails.
        Launch(("LanguageSet", 0));
        Assert.Equal((0, 1), (Pref("Language"), Pref("LanguageSet")));
        Assert.Equal("Play", Text("PlayText"));
    }

    [Fact]
    public void LanguageSelectWrapsBothWaysAndRereadsEveryText()
    {
        Launch(("Language", 7));
        // From language 7, argument 1 wraps forward to 0 and argument 2 wraps back to 7.
        Do("send LanguageManager LanguageSelect 1");
        Assert.Equal(0, Pref("Language"));
        Assert.Equal("english", Find("Flag").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal(Entry(1).english, Text("PlayText"));
        Do("send LanguageManager LanguageSelect 2");
        Assert.Equal(7, Pref("Language"));
        Assert.Equal("persian", Find("Flag").GetComponent<UnityEngine.UI.Image>().sprite.name);
        // Each text tagged Texts has either a UI Text or a TextMesh. Its expected Persian string
        // is its own entry passed through ArabicFixer.Fix with both flags set.
        Assert.All(GameObject.FindGameObjectsWithTag("Texts"), t => Assert.Equal(ArabicFixer.Fix(Entry(Field<int>(t.GetComponent<TextReader>(), "textCode")).Persian, true, true), t.GetComponent<UnityEngine.UI.Text>()?.text ?? t.GetComponent<TextMesh>().text));
        // The pause menu only appears after play starts, which also checks a text shown later in
        // the chosen language.
        Do("send GameManager GameStart", "wait 0.4", "esc");
        Assert.Equal(ArabicFixer.Fix(Entry(4).Persian, true, true), Text("PausedText"));
    }

    [Fact]
    public void PersianTextComesJoinedInPresentationForms()
    {
        Launch(("Language", 7));
        // The expected value is a literal run of presentation-form code points rather than a call
        // to ArabicFixer, so it checks the fixer's output on its own terms.
        Assert.Equal("\uFBFC\uFEAF\uFE8E\uFE91", Text("PlayText"));
    }
}
