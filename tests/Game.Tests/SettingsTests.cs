/*
 * Checks the two settings parsers, which read semicolon-separated key=value text, fall back to
 * defaults for missing keys and write back through ToString.
 */
using System;
using Framework;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void GameConstParserReadsWritesAndDefaults()
    {
        var parser = new GameConstParser();
        // Entries without exactly one '=', such as "bad" and "a=b=c", are dropped, so ToString
        // gives back only the three valid pairs.
        parser.Parse("gameConfigUrlType=1;bad;a=b=c;gameConfigChannel=2;gameConfigAdSDK=3;");
        Assert.Equal(1, (int)parser.gameConfigUrlType);
        Assert.Equal(2, (int)parser.gameConfigChannel);
        Assert.Equal(3, (int)parser.gameConfigAdSdk);
        Assert.Equal("gameConfigUrlType=1;gameConfigChannel=2;gameConfigAdSDK=3;", parser.ToString());

        // Null clears every entry, so the getters give their defaults and ToString lists only keys
        // set after this.
        parser.Parse(null);
        Assert.Equal(EGameConfigUrlType.NotHotUpdate, parser.gameConfigUrlType);
        Assert.Equal(EGameConfigChannel.Common, parser.gameConfigChannel);
        Assert.Equal(EGameConfigAdSdk.Topon, parser.gameConfigAdSdk);
        parser.gameConfigChannel = (EGameConfigChannel)5;
        Assert.Equal("gameConfigChannel=5;", parser.ToString());

        // A repeated key throws at once, but a non-numeric value is kept and only fails when its
        // property is read.
        Assert.Throws<ArgumentException>(() => parser.Parse("gameConfigChannel=1;gameConfigChannel=2;"));
        parser.Parse("gameConfigUrlType=x;");
        Assert.Throws<FormatException>(() => parser.gameConfigUrlType);
    }

    [Fact]
    public void ResourceLoadModeParserReadsWritesAndDefaults()
    {
        var parser = new ResourceLoadModeParser();
        // Empty text gives the defaults: no Lua bundle and DIRECT loading.
        parser.Parse("");
        Assert.False(parser.isLuaBundle);
        Assert.Equal(ResourceLoadMode.DIRECT, parser.resLoadMode);

        parser.Parse("isLuaBundle=0;resLoadMode=1;");
        Assert.False(parser.isLuaBundle);
        Assert.Equal(1, (int)parser.resLoadMode);

        // The flag is not read as a .NET bool: "false" gives true here, while "0" above gave
        // false.
        parser.Parse("isLuaBundle=false;");
        Assert.True(parser.isLuaBundle);
        parser.isLuaBundle = false;
        parser.resLoadMode = ResourceLoadMode.DIRECT;
        Assert.Equal("isLuaBundle=0;resLoadMode=0;", parser.ToString());
    }
}
