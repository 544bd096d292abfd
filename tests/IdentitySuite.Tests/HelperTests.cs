/*
 * Unit checks for helpers and models that need no database: return-URL and local-URL rules,
 * session storage, theme and CSS string conversions, option validation, deep clone, hash and diff
 * helpers, async-enumerable helpers, and values derived inside models. Each class builds its
 * inputs inline, such as an HttpContext with a fixed scheme, host and path base, a
 * DistributedSession over an in-memory cache, or plain model instances. Each class then asserts on
 * returned values or on the exception type and message thrown. Nothing is shared between test
 * methods, so they can run in any order.
 */
using System.Net;
using IdentitySuite.Abstractions.Constants;
using IdentitySuite.Abstractions.Data.Entities;
using IdentitySuite.Abstractions.Enums;
using IdentitySuite.Abstractions.Models;
using IdentitySuite.Abstractions.Models.Account;
using IdentitySuite.Abstractions.Models.Certificate;
using IdentitySuite.Abstractions.Models.Manage;
using IdentitySuite.Abstractions.Models.Manage.ThemeBuilder;
using IdentitySuite.Abstractions.Models.Options;
using IdentitySuite.Abstractions.Models.Template;
using IdentitySuite.Core.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Session;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;

namespace IdentitySuite.Tests;

// Request helpers
public class RequestHelperTests
{
    /// <summary>
    /// Scheme, host and PathBase are fixed here because GetBaseUri builds its result from them. The
    /// query is left unset when null, so ValidateReturnUrl finds no ReturnUrl.
    /// </summary>
    private static DefaultHttpContext Request(string? query = null)
    {
        var context = new DefaultHttpContext();
        context.Request.Scheme = "https";
        context.Request.Host = new HostString("id.example.test");
        context.Request.PathBase = "/auth";
        // QueryString's constructor requires a leading '?' on a non-empty value, and every caller
        // supplies one.
        if (query is not null)
        {
            context.Request.QueryString = new QueryString(query);
        }
        return context;
    }

    [Fact]
    public void Request_helpers_read_the_return_url_base_uri_and_locality()
    {
        // redirect_uri is encoded once, and then the whole authorize path is encoded again.
        // ValidateReturnUrl must therefore unwrap two levels, and the inner "&b=2" must stay part
        // of redirect_uri rather than becoming a separate key.
        var redirect = WebUtility.UrlEncode("https://app.example.test/cb?a=1&b=2");
        var context = Request("?ReturnUrl=" + WebUtility.UrlEncode("/connect/authorize?client_id=app&scope=openid&redirect_uri=" + redirect));
        Assert.True(context.ValidateReturnUrl(out var values));
        // Keys come back in query order and only the three authorize parameters appear, which
        // shows that a=1 and b=2 stayed inside redirect_uri.
        Assert.Equal(["client_id", "scope", "redirect_uri"], values.Keys);
        Assert.Equal("app", values["client_id"]);
        Assert.Equal("openid", values["scope"]);
        Assert.Equal("https://app.example.test/cb?a=1&b=2", values["redirect_uri"]);
        // The base URI is scheme, host and PathBase with a trailing slash: https, the host and
        // "/auth" give a result ending in "/auth/".
        Assert.Equal("https://id.example.test/auth/", context.GetBaseUri());

        // A loopback remote address counts as local even though the local address is different. A
        // non-loopback remote address that differs from the local one does not count as local.
        context.Connection.RemoteIpAddress = IPAddress.Loopback;
        context.Connection.LocalIpAddress = IPAddress.Parse("10.1.2.3");
        Assert.True(context.Request.IsLocal());
        context.Connection.RemoteIpAddress = IPAddress.Parse("10.9.9.9");
        Assert.False(context.Request.IsLocal());
    }

    /// <summary>
    /// Three refused cases: a bare "/" return URL, a URL-encoded absolute URL to another host, and
    /// a query with no ReturnUrl at all.
    /// </summary>
    [Theory]
    [InlineData("?ReturnUrl=/")]
    [InlineData("?ReturnUrl=https%3A%2F%2Fevil.example%2Fx%3Fa%3Db")]
    [InlineData("?other=1")]
    public void Return_url_that_is_root_absolute_or_missing_is_refused(string query)
        => Assert.False(Request(query).ValidateReturnUrl(out _));

    /// <summary>
    /// Rooted paths and "~/" paths pass. Protocol-relative "//", "/\" (which browsers can treat as
    /// protocol-relative), absolute URLs, control characters and empty strings fail. The receiver
    /// is null, so every result comes from the string alone.
    /// </summary>
    [Theory]
    [InlineData("/account", true)]
    [InlineData("~/account", true)]
    [InlineData("/", true)]
    [InlineData("//evil.example", false)]
    [InlineData("/\\evil.example", false)]
    [InlineData("https://evil.example", false)]
    [InlineData("/a\u0001b", false)]
    [InlineData("", false)]
    public void Local_url_rules(string url, bool expected)
        => Assert.Equal(expected, ((NavigationManager)null!).IsLocalUrl(url));

    /// <summary>
    /// A real DistributedSession is used. LoadAsync runs before any read or write, and the delegate
    /// returning true lets the session be established so writes are accepted.
    /// </summary>
    [Fact]
    public async Task Session_values_round_trip_and_client_data_is_read_under_its_key()
    {
        var cache = new MemoryDistributedCache(Options.Create(new MemoryDistributedCacheOptions()));
        ISession session = new DistributedSession(cache, "s1", TimeSpan.FromMinutes(5), TimeSpan.FromMinutes(1), () => true,
            NullLoggerFactory.Instance, isNewSessionKey: true);
        await session.LoadAsync();

        // The value is stored under "ClientSessionData", the key GetClientData reads, so this step
        // shows that both use that key.
        session.SetValue("ClientSessionData", new ClientSessionData { Id = "1", ClientId = "app", CssFile = "app.min.css" });
        var data = session.GetClientData();
        Assert.Equal("app", data!.ClientId);
        Assert.Equal("app.min.css", data.CssFile);
        // A missing key and a null key both return null rather than throwing.
        Assert.Null(session.GetValue<ClientSessionData>("missing"));
        Assert.Null(session.GetValue<ClientSessionData>(null!));
    }
}

// Theme and CSS helpers
public class ThemeAndCssTests
{
    /// <summary>
    /// ToCssVariables followed by FromCssVariables must rebuild every property. The values set
    /// cover the AuthFlow, Manage and Global sections, so each section's mapping is exercised.
    /// </summary>
    [Fact]
    public void Theme_written_to_css_variables_reads_back_as_the_same_theme()
    {
        var theme = new ThemeModel();
        theme.AuthFlow.PageContainer.Background = "#101010";
        theme.AuthFlow.BrandPanel.Logo.Width = "120px";
        theme.AuthFlow.BrandPanel.Title.TextAlign = "center";
        theme.AuthFlow.Card.Border.Radius = "8px";
        theme.Manage.Card.MaxWidth = "900px";
        theme.Global.Input.Color = "#222222";

        var back = ThemeModel.FromCssVariables(theme.ToCssVariables());

        // A difference count of zero checks the whole object graph. The next line also checks one
        // deeply nested value directly.
        Assert.Equal(0, ObjectComparer.CountDifferences(theme, back));
        Assert.Equal("120px", back.AuthFlow.BrandPanel.Logo.Width);
    }

    [Fact]
    public void Colour_box_shadow_and_box_model_helpers()
    {
        // An eight-digit hex colour carries alpha in its last byte: 0x80 is 128, and 128/255 is
        // about 0.5, which renders as 0.5. A six-digit colour gets alpha 1, and a colour name
        // throws.
        Assert.Equal("rgba(255, 0, 0, 0.5)", "#FF000080".ToRgbaColor());
        Assert.Equal("rgba(1, 2, 3, 1)", "#010203".ToRgbaColor());
        Assert.Throws<ArgumentException>(() => "red".ToRgbaColor());
        // An rgb() string is converted using the alpha passed in, here 0.4.
        Assert.Equal("rgba(1, 2, 3, 0.4)", "rgb(1, 2, 3)".ToRgbaColor("0.4"));

        // The parser reads the inset flag, then four lengths in the order x, y, blur and spread,
        // plus their shared unit "px". The colour part is not checked.
        var shadow = "inset 0 22px 45px 2px rgba(0,0,0,0.2)".ToCssBoxShadow();
        Assert.True(shadow.Inset);
        Assert.Equal((0f, 22f, 45f, 2f), (shadow.XOffset, shadow.YOffset, shadow.Blur!.Value, shadow.Spread!.Value));
        Assert.Equal("px", shadow.UnitOfMeasure);

        // Values are stored without their unit. In this three-value shorthand the middle value
        // "20" fills two of the four sides, as in CSS where it sets both left and right.
        var box = "10px 20px 30px".ToCssBoxModel();
        Assert.Equal(new BoxModel<string>("10", "20", "20", "30"), box.Box);
        Assert.Equal("px", box.UnitOfMeasure);
        // A single keyword such as "auto" fills all four sides with the same value.
        Assert.True("auto".ToCssBoxModel().Box.AllSame());
        Assert.False(box.Box.AllSame());
    }

    [Fact]
    public void Minify_prettify_offset_consent_and_image_url()
    {
        // Minify removes whitespace around braces, colons and semicolons. Prettify puts each
        // declaration on its own tab-indented line with ": " after the name. Expected strings use
        // Environment.NewLine so they match on any OS.
        Assert.Equal("a{b:c;d:e;}", "a { b: c; d: e; }".CssMinify());
        Assert.Equal("a{" + Environment.NewLine + "\tb: c;" + Environment.NewLine + "}" + Environment.NewLine, "a{b:c;}".CssPrettify());
        // The colon inside the ":hover" selector is not mistaken for a declaration separator.
        Assert.StartsWith("a:hover{" + Environment.NewLine + "\tcolor: red;", "a:hover{color:red;}".CssPrettify());

        // AddOffset adds the offset to the number and keeps the unit: 10 + 2.5 gives "12.5px".
        // Non-numeric text throws FormatException, and whitespace-only text throws
        // ArgumentException.
        Assert.Equal("12.5px", "10px".AddOffset(2.5));
        Assert.Throws<FormatException>(() => "abc".AddOffset(1));
        Assert.Throws<ArgumentException>(() => " ".AddOffset(1));

        // ToConsentFile wraps HTML in an overflow-hidden div. Calling it again on wrapped output
        // returns that output unchanged, and blank input becomes an empty string.
        var consent = "<p>ok</p>".ToConsentFile();
        Assert.StartsWith("<div style=\"overflow: hidden;\">", consent);
        Assert.Equal(consent, consent.ToConsentFile());
        Assert.Equal(string.Empty, " ".ToConsentFile());

        // Plain file names map under the client image folder. "IdentitySuite.png" instead maps to
        // the packaged SVG under _content.
        Assert.Equal("/resources/clients/img/logo.png", "logo.png".ToImageUrl());
        Assert.Equal("/_content/IdentitySuite/img/IdentitySuite.svg", "IdentitySuite.png".ToImageUrl());
    }
}

// Custom identity types and option checks
public class OptionCheckTests
{
    /// <summary>
    /// An int-keyed user, used below to trigger the key-type mismatch against a Guid configuration.
    /// </summary>
    private sealed class IntUser : IdentitySuiteUser<int>;

    [Fact]
    public void Custom_types_are_set_and_a_mismatched_key_type_is_refused()
    {
        var options = new IdentitySuiteOptions();
        // The fluent chain records the user, role and key types, then the user DbContext, then the
        // store types. The result is read back as UserStoreType == string.
        options.UseCustomIdentity<DefaultIdentitySuiteUser, DefaultIdentitySuiteRole, Guid>()
            .UseCustomDbContext<Core.Data.DbContexts.DefaultIdentityUserDbContext>()
            .UseCustomStores<string, object>();
        // The OpenIddict DbContext type is set separately. With it set, the first
        // ValidateConfiguration call passes.
        options.Database.OpenIddict.DbContextType = typeof(Core.Data.DbContexts.DefaultIdentityServerDbContext);
        Assert.Equal(typeof(DefaultIdentitySuiteUser), options.Database.Identity.UserType);
        Assert.Equal(typeof(string), options.Database.Identity.UserStoreType);
        options.Database.ValidateConfiguration();

        // From here each step breaks exactly one rule and checks the message. The steps are an
        // int-keyed user against a Guid KeyType, a type outside IdentitySuiteUser<Guid>, and then,
        // with UserType restored, a password hasher that does not implement IPasswordHasher for
        // that user.
        options.Database.Identity.UserType = typeof(IntUser);
        var error = Assert.Throws<InvalidOperationException>(options.Database.ValidateConfiguration);
        Assert.Equal("UserType 'IntUser' uses key type 'Int32' but KeyType is 'Guid'. They must match.", error.Message);

        options.Database.Identity.UserType = typeof(string);
        Assert.Contains("must inherit from IdentitySuiteUser<Guid>", Assert.Throws<InvalidOperationException>(options.Database.ValidateConfiguration).Message);

        options.Database.Identity.UserType = typeof(DefaultIdentitySuiteUser);
        options.Database.Identity.PasswordHasherType = typeof(string);
        Assert.Contains("must implement IPasswordHasher<DefaultIdentitySuiteUser>", Assert.Throws<InvalidOperationException>(options.Database.ValidateConfiguration).Message);
    }

    /// <summary>
    /// Each row breaks one field of a single policy and keeps the others valid, so the message
    /// names exactly that field. Window must parse as a TimeSpan ("00:01:00" does, "soon" does
    /// not), and a QueueLimit of 0 is accepted.
    /// </summary>
    [Theory]
    [InlineData(0, 1, "00:01:00", 0, "PermitLimit must be > 0")]
    [InlineData(1, 0, "00:01:00", 0, "SegmentsPerWindow must be > 0")]
    [InlineData(1, 1, "soon", 0, "Window must be a parsable TimeSpan")]
    [InlineData(1, 1, "00:01:00", -1, "QueueLimit must be >= 0")]
    public void Rate_limit_policy_checks(int permits, int segments, string window, int queue, string message)
    {
        // The collection initializer adds to the existing Policies dictionary, keyed by policy
        // name.
        var config = new RateLimiting { Policies = { ["p"] = new RateLimitPolicy { PermitLimit = permits, SegmentsPerWindow = segments, Window = window, QueueLimit = queue } } };
        Assert.Contains(message, Assert.Throws<InvalidOperationException>(config.Validate).Message);
    }

    /// <summary>
    /// No policies are configured, yet Validate still rejects a MaxEntries of 0 and an unusable
    /// RawRetention string.
    /// </summary>
    [Fact]
    public void Rate_limit_metric_options_are_checked_even_without_policies()
    {
        Assert.Contains("MaxEntries", Assert.Throws<InvalidOperationException>(new RateLimiting { Metrics = { MaxEntries = 0 } }.Validate).Message);
        Assert.Contains("RawRetention", Assert.Throws<InvalidOperationException>(new RateLimiting { Metrics = { RawRetention = "x" } }.Validate).Message);
    }
}

// Object, JSON and async helpers
public class ObjectHelperTests
{
    /// <summary>
    /// A string, a list and a recursive child are enough to exercise deep cloning, content hashing
    /// and per-property comparison.
    /// </summary>
    private sealed class Sample
    {
        public string Name { get; set; } = "";
        public List<string> Tags { get; set; } = [];
        public Sample? Child { get; set; }
    }

    [Fact]
    public async Task Clone_hash_differences_and_async_helpers()
    {
        var original = new Sample { Name = "a", Tags = ["x", "y"], Child = new Sample { Name = "c" } };
        // The clone is deep: its child is a new instance, yet the content-based hashes match. A
        // null object hashes to 0.
        var copy = original.Clone()!;
        Assert.NotSame(original.Child, copy.Child);
        Assert.Equal(original.CalculateHash(), copy.CalculateHash());
        Assert.Equal(0, ((Sample?)null).CalculateHash());

        // Changing three properties gives four differences, so the comparer counts below the top
        // level rather than once per property.
        copy.Name = "b";
        copy.Tags = ["y", "z"];
        copy.Child = null;
        Assert.Equal(4, ObjectComparer.CountDifferences(original, copy));
        Assert.NotEqual(original.CalculateHash(), copy.CalculateHash());

        // ToListAsync keeps element order. AnyAsync is true for one element and false for an empty
        // sequence.
        Assert.Equal([1, 2, 3], await AsyncEnumerableExtensions.ToListAsync(Numbers(3)));
        Assert.True(await AsyncEnumerableExtensions.AnyAsync(Numbers(1)));
        Assert.False(await AsyncEnumerableExtensions.AnyAsync(Numbers(0)));
    }

    /// <summary>
    /// Yields 1 to count and awaits Task.Yield before each item, so the helpers run over real
    /// asynchronous continuations. A count of 0 yields nothing.
    /// </summary>
    private static async IAsyncEnumerable<int> Numbers(int count)
    {
        for (var i = 1; i <= count; i++)
        {
            await Task.Yield();
            yield return i;
        }
    }
}

// Model helpers
public class ModelHelperTests
{
    /// <summary>
    /// NotBefore and NotAfter are day offsets from now, and negative values lie in the past.
    /// </summary>
    private static CertificateMetadata Certificate(double startDays, double endDays) => new()
    {
        Thumbprint = "t", Subject = "s", Issuer = "i", Type = CertificateType.Signing, Source = CertificateSource.FileSystem,
        NotBefore = DateTimeOffset.UtcNow.AddDays(startDays), NotAfter = DateTimeOffset.UtcNow.AddDays(endDays)
    };

    [Fact]
    public void Template_parameters_clone_certificate_status_allowed_chars_and_provider_equality()
    {
        var model = new MessageConfirmEmailModel { ClientId = "app", CallbackUrl = "https://x/cb" };
        // Parameters() returns ClientId, CallbackUrl and Account in that order, and includes
        // Account even though it was never set.
        Assert.Equal(["ClientId", "CallbackUrl", "Account"], model.Parameters().Keys);
        Assert.Equal("https://x/cb", model.Parameters()["CallbackUrl"]);

        var template = new MessageTemplate { Id = 7, ClientId = "app", MessageType = "t", LanguageCode = "en", MessageHtml = "<p/>", MessageCode = "c" };
        // Clone copies every content field but not Id, which reads 0 on the copy.
        var clone = template.Clone();
        Assert.Equal((0, "app", "t", "en", "<p/>", "c"), (clone.Id, clone.ClientId, clone.MessageType, clone.LanguageCode, clone.MessageHtml, clone.MessageCode));

        // Status follows the days left before NotAfter: 90 days is valid, 20 days is a warning, 3
        // days is critical, a past NotAfter is expired and a future NotBefore is not yet valid.
        // The exact thresholds lie between these values.
        Assert.Equal(CertificateStatus.Valid, Certificate(-1, 90).Status);
        Assert.Equal(CertificateStatus.ExpiringWarning, Certificate(-1, 20).Status);
        Assert.Equal(CertificateStatus.ExpiringCritical, Certificate(-1, 3).Status);
        Assert.Equal(CertificateStatus.Expired, Certificate(-10, -1).Status);
        Assert.Equal(CertificateStatus.NotYetValid, Certificate(1, 90).Status);
        Assert.True(Certificate(-1, 20).IsExpiringSoon);

        // The Digits pattern and null both give null, while the lowercase-letters pattern gives
        // "a-z".
        Assert.Null(ValidationRegex.GetHumanReadableAllowedChars(ValidationRegex.Digits));
        Assert.Null(ValidationRegex.GetHumanReadableAllowedChars(null));
        Assert.Equal("a-z", ValidationRegex.GetHumanReadableAllowedChars(ValidationRegex.LowercaseLetters));
        Assert.Equal("", new PhoneModel().PhoneNumber);

        // Equality and hash code depend on Name, ClientId and ClientSecret only. A different Order
        // or Enable still compares equal, while a different secret does not.
        var google = new LoginProvider { Name = "Google", ClientId = "id", ClientSecret = "s", Order = 1 };
        Assert.Equal(google, new LoginProvider { Name = "Google", ClientId = "id", ClientSecret = "s", Order = 2, Enable = true });
        Assert.Equal(google.GetHashCode(), new LoginProvider { Name = "Google", ClientId = "id", ClientSecret = "s" }.GetHashCode());
        Assert.NotEqual(google, new LoginProvider { Name = "Google", ClientId = "id", ClientSecret = "other" });
    }
}
