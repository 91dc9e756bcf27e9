/*
 * Covers the text helpers: the dirty-word filter and its trie, pinyin initials, and the
 * formatting, parsing, serialization and random-string functions in StringUtil.
 */
using System.Collections.Generic;
using System.Linq;
using Framework;
using Xunit;

public class TextTests
{
    /// <summary>
    /// Gives the masked text, or null when no keyword was found.
    /// </summary>
    private static string Filter(DirtyWordFilter filter, string text)
    {
        filter.Filter(text, out bool matched, out string result);
        return matched ? result : null;
    }

    [Fact]
    public void DirtyWordFilterMasksKeywordsAcrossShortGaps()
    {
        var filter = new DirtyWordFilter();
        filter.AddContent("ab\nabcd");
        // Up to two characters may sit between keyword letters, and the whole span with them is
        // masked; three, as in "a123b", is no match.
        Assert.Equal("xx****yy", Filter(filter, "xxaXXbyy"));
        Assert.Equal("*****", Filter(filter, "abxcd"));
        // Full-width and upper-case letters still match the lower-case keyword.
        Assert.Equal("**", Filter(filter, "ＡB"));
        Assert.Null(Filter(filter, "a123b"));
    }

    [Fact]
    public void DirtyWordFilterFullModeAndEmojiAndTraditionalChinese()
    {
        // With fullMode the gap may be longer: "a123b" matches from index 1 with length 5.
        var trie = new TrieTree { fullMode = true };
        string key = "ab", gapped = "xa123b";
        trie.AddKeyword(ref key);
        TrieMatchResult match = trie.Match(ref gapped);
        Assert.Equal(new List<int> { 1 }, match.GetMatchedStartIndices());
        Assert.Equal(new List<int> { 5 }, match.GetMatchedLengths());

        var filter = new DirtyWordFilter();
        filter.AddKey("ab");
        string text = "a\uD83D\uDE00b";
        // The emoji's surrogate pair is taken out of the text in place, and the keyword is found
        // in what is left.
        Assert.True(filter.CheckWithoutFilter(ref text));
        Assert.Equal("ab", text);

        // The traditional-to-simplified table is static, so this pair also holds for the filter
        // made after it.
        DirtyWordFilter.AddT2SChinese("槍=枪");
        var chinese = new DirtyWordFilter();
        chinese.AddKey("枪");
        Assert.Equal("买*", Filter(chinese, "买槍"));
    }

    [Fact]
    public void PinyinGivesInitialsOfChineseText()
    {
        Assert.Equal("ZGABC1", PinyinConverter.HZToPYSimple("中国abc,1"));
    }

    [Fact]
    public void StringUtilFormatsParsesAndSplits()
    {
        // {} puts the value in as it is, while {:F2} rounds it to two decimals.
        Assert.Equal("x=7, y=1.23", StringUtil.FormatString("x={}, y={:F2}", 7, 1.2345));
        Assert.Equal(12, StringUtil.GetFirstInt("ab12cd3"));
        Assert.Equal(-1, StringUtil.GetFirstInt("abc"));
        Assert.Equal(new[] { 1, 2, 3 }, "1,2,3".SplitToInts());
        // An entry that is not a number becomes 0 instead of failing the whole split.
        Assert.Equal(new[] { 1, 0 }, "1,x".SplitToInts());
        Assert.Equal(4, "".ParseInt(4));
        Assert.Throws<System.Exception>(() => "9".ParseEnum<ResourceLoadMode>());
        Assert.Equal("1;2", new List<int> { 1, 2 }.ConvertToString(';'));
        Assert.Equal(2, StringUtil.GetChineseCharNum("中a国"));
        Assert.Equal("Abc", StringUtil.ChangeFirstLetterToUpper("abc"));
    }

    [Fact]
    public void StringUtilSerializeRoundTrips()
    {
        string text = StringUtil.Serialize(new List<int> { 3, 4 });
        Assert.Equal(new List<int> { 3, 4 }, StringUtil.Desrialize<List<int>>(text));
        // Text that is not serialized data gives null by default, and with false the error is
        // thrown instead.
        Assert.Null(StringUtil.Desrialize<List<int>>("bm90IGEgZm9ybWF0dGVy"));
        Assert.ThrowsAny<System.Exception>(() => StringUtil.Desrialize<List<int>>("bm90IGEgZm9ybWF0dGVy", false));
    }

    [Fact]
    public void GenerateStringUsesEveryDigitAndLetter()
    {
        // With 3000 characters every one of the 36 digits and capital letters is expected to
        // appear.
        string text = StringUtil.GenerateString(3000);
        Assert.Equal(3000, text.Length);
        Assert.Equal("0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ", new string(text.Distinct().OrderBy(c => c).ToArray()));
    }
}
