/*
 * Parses one C# expression from a SourceSnapshot into an Expr tree, using a packrat-style
 * recursive-descent PEG parser made of rule methods and handler methods. Parse resets the per-rule
 * memo state, sets _parsingSource and calls the start rule at position 0. Each rule takes a start
 * position and returns the position after its match, or -1; a match includes the whitespace after
 * it, so the next rule can test its first character at once. On success a rule passes its captured
 * sub-results and NToken spans to the handler of the same name, gives the node a Location, and
 * caches it in that rule's single-entry memo fields, keyed by start position. The handlers build
 * the tree: casts and prefix operators nest inward from their operand, and a flat chain of binary
 * operators is regrouped with the precedence table.
 */
namespace CSharpParser
{
    public partial class Parser
    {
        // Pairs of inclusive bounds of the characters that may start an identifier, in ascending order.
        private static readonly int[] IdentifierStartRanges =
        {
            65, 90, 95, 95, 97, 122, 170, 170, 181, 181, 186, 186, 192, 214, 216, 246, 248, 705, 710, 721,
            736, 740, 750, 750, 890, 893, 902, 902, 904, 906, 908, 908, 910, 929, 931, 974, 976, 1013,
            1015, 1153, 1162, 1299, 1329, 1366, 1369, 1369, 1377, 1415, 1488, 1514, 1520, 1522, 1569, 1594,
            1600, 1610, 1646, 1647, 1649, 1747, 1749, 1749, 1765, 1766, 1774, 1775, 1786, 1788, 1791, 1791,
            1808, 1808, 1810, 1839, 1869, 1901, 1920, 1957, 1969, 1969, 1994, 2026, 2036, 2037, 2042, 2042,
            2308, 2361, 2365, 2365, 2384, 2384, 2392, 2401, 2427, 2431, 2437, 2444, 2447, 2448, 2451, 2472,
            2474, 2480, 2482, 2482, 2486, 2489, 2493, 2493, 2510, 2510, 2524, 2525, 2527, 2529, 2544, 2545,
            2565, 2570, 2575, 2576, 2579, 2600, 2602, 2608, 2610, 2611, 2613, 2614, 2616, 2617, 2649, 2652,
            2654, 2654, 2674, 2676, 2693, 2701, 2703, 2705, 2707, 2728, 2730, 2736, 2738, 2739, 2741, 2745,
            2749, 2749, 2768, 2768, 2784, 2785, 2821, 2828, 2831, 2832, 2835, 2856, 2858, 2864, 2866, 2867,
            2869, 2873, 2877, 2877, 2908, 2909, 2911, 2913, 2929, 2929, 2947, 2947, 2949, 2954, 2958, 2960,
            2962, 2965, 2969, 2970, 2972, 2972, 2974, 2975, 2979, 2980, 2984, 2986, 2990, 3001, 3077, 3084,
            3086, 3088, 3090, 3112, 3114, 3123, 3125, 3129, 3168, 3169, 3205, 3212, 3214, 3216, 3218, 3240,
            3242, 3251, 3253, 3257, 3261, 3261, 3294, 3294, 3296, 3297, 3333, 3340, 3342, 3344, 3346, 3368,
            3370, 3385, 3424, 3425, 3461, 3478, 3482, 3505, 3507, 3515, 3517, 3517, 3520, 3526, 3585, 3632,
            3634, 3635, 3648, 3654, 3713, 3714, 3716, 3716, 3719, 3720, 3722, 3722, 3725, 3725, 3732, 3735,
            3737, 3743, 3745, 3747, 3749, 3749, 3751, 3751, 3754, 3755, 3757, 3760, 3762, 3763, 3773, 3773,
            3776, 3780, 3782, 3782, 3804, 3805, 3840, 3840, 3904, 3911, 3913, 3946, 3976, 3979, 4096, 4129,
            4131, 4135, 4137, 4138, 4176, 4181, 4256, 4293, 4304, 4346, 4348, 4348, 4352, 4441, 4447, 4514,
            4520, 4601, 4608, 4680, 4682, 4685, 4688, 4694, 4696, 4696, 4698, 4701, 4704, 4744, 4746, 4749,
            4752, 4784, 4786, 4789, 4792, 4798, 4800, 4800, 4802, 4805, 4808, 4822, 4824, 4880, 4882, 4885,
            4888, 4954, 4992, 5007, 5024, 5108, 5121, 5740, 5743, 5750, 5761, 5786, 5792, 5866, 5870, 5872,
            5888, 5900, 5902, 5905, 5920, 5937, 5952, 5969, 5984, 5996, 5998, 6000, 6016, 6067, 6103, 6103,
            6108, 6108, 6176, 6263, 6272, 6312, 6400, 6428, 6480, 6509, 6512, 6516, 6528, 6569, 6593, 6599,
            6656, 6678, 6917, 6963, 6981, 6987, 7424, 7615, 7680, 7835, 7840, 7929, 7936, 7957, 7960, 7965,
            7968, 8005, 8008, 8013, 8016, 8023, 8025, 8025, 8027, 8027, 8029, 8029, 8031, 8061, 8064, 8116,
            8118, 8124, 8126, 8126, 8130, 8132, 8134, 8140, 8144, 8147, 8150, 8155, 8160, 8172, 8178, 8180,
            8182, 8188, 8305, 8305, 8319, 8319, 8336, 8340, 8450, 8450, 8455, 8455, 8458, 8467, 8469, 8469,
            8473, 8477, 8484, 8484, 8486, 8486, 8488, 8488, 8490, 8493, 8495, 8505, 8508, 8511, 8517, 8521,
            8526, 8526, 8544, 8580, 11264, 11310, 11312, 11358, 11360, 11372, 11380, 11383, 11392, 11492,
            11520, 11557, 11568, 11621, 11631, 11631, 11648, 11670, 11680, 11686, 11688, 11694, 11696, 11702,
            11704, 11710, 11712, 11718, 11720, 11726, 11728, 11734, 11736, 11742, 12293, 12295, 12321, 12329,
            12337, 12341, 12344, 12348, 12353, 12438, 12445, 12447, 12449, 12538, 12540, 12543, 12549, 12588,
            12593, 12686, 12704, 12727, 12784, 12799, 13312, 19893, 19968, 40891, 40960, 42124, 42775, 42778,
            43008, 43009, 43011, 43013, 43015, 43018, 43020, 43042, 43072, 43123, 44032, 55203, 63744, 64045,
            64048, 64106, 64112, 64217, 64256, 64262, 64275, 64279, 64285, 64285, 64287, 64296, 64298, 64310,
            64312, 64316, 64318, 64318, 64320, 64321, 64323, 64324, 64326, 64433, 64467, 64829, 64848, 64911,
            64914, 64967, 65008, 65019, 65136, 65140, 65142, 65276, 65313, 65338, 65345, 65370, 65382, 65470,
            65474, 65479, 65482, 65487, 65490, 65495, 65498, 65500
        };

        /// <summary>
        /// Scans the pairs in order and can stop early because the ranges ascend: a character below
        /// the current low bound is also below every later range. For example, a character code of
        /// 91 passes the first pair, since it is above that pair's high bound of 90, and is then
        /// below the next low bound of 95, so the method returns false without reading the rest of
        /// the table.
        /// </summary>
        private static bool IsIdentifierStartChar(char c)
        {
            // i advances by two, so IdentifierStartRanges[i] is always a low bound and
            // IdentifierStartRanges[i + 1] its high bound; the table must keep an even length and
            // ascending order for this scan to hold.
            for (int i = 0; i < IdentifierStartRanges.Length; i += 2)
            {
                if (c < IdentifierStartRanges[i])
                    return false;
                if (c <= IdentifierStartRanges[i + 1])
                    return true;
            }
            // Reached only when c is above the last high bound in the table.
            return false;
        }

        /// <summary>
        /// Matches a type, tried first as predefinedType and then as typeName, followed by a
        /// nullableSpecifier; the result is a nullable type node with no array ranks. Like every
        /// memoized rule here it keeps one cached answer: a repeated call at the same pos returns
        /// the stored end without parsing again, and also the stored node when that end is not
        /// negative. A call at any other position overwrites the entry, so only the most recent
        /// start position per rule is remembered.
        /// </summary>
        private int __GENERATED_PEG__RULE__anyTypeWithSpecifier_2__(int pos, ref Expr result, string text)
        {
            CSharpParser.Expr tname = null;
            Nemerle.Peg.NToken spec = new Nemerle.Peg.NToken();
            int res;
            // Cache hit. A stored end below zero means the earlier attempt at this position
            // failed, so result is left as the caller passed it and -1 is returned again.
            if (__GENERATED_PEG__Memeoize_Pos__anyTypeWithSpecifier_2__ == pos)
            {
                if (__GENERATED_PEG__Memeoize_End__anyTypeWithSpecifier_2__ >= 0)
                    result = __GENERATED_PEG__Memeoize_Res__anyTypeWithSpecifier_2__;
                res = __GENERATED_PEG__Memeoize_End__anyTypeWithSpecifier_2__;
            }
            else
            {
                // The position is recorded before parsing starts, so the End and Res fields
                // written below always belong to this position.
                __GENERATED_PEG__Memeoize_Pos__anyTypeWithSpecifier_2__ = pos;
                // The do ... while (false) block runs once and gives the sequence a single exit,
                // so the memo update below runs on every path.
                do
                {
                    int __GENERATED_PEG__loc_0_kw;
                    // predefinedType is tried before typeName so that a type keyword becomes a
                    // TypeExpr built from the keyword list; when it fails it leaves tname
                    // unassigned, and typeName writes the same ref.
                    __GENERATED_PEG__loc_0_kw = __GENERATED_PEG__RULE__predefinedType__(pos, ref tname, text);
                    __GENERATED_PEG__loc_0_kw = __GENERATED_PEG__loc_0_kw >= 0 ? __GENERATED_PEG__loc_0_kw : __GENERATED_PEG__RULE__typeName__(pos, ref tname, text);
                    if (__GENERATED_PEG__loc_0_kw >= 0)
                    {
                        int __GENERATED_PEG__loc_0;
                        int nul;
                        // nullableSpecifier looks for '?' exactly at loc_0_kw; this works with
                        // spaced input because both type rules end after their own trailing
                        // whitespace. It returns the position after '?' and the whitespace
                        // following it.
                        __GENERATED_PEG__loc_0 = __GENERATED_PEG__RULE__nullableSpecifier__(__GENERATED_PEG__loc_0_kw, text);
                        nul = __GENERATED_PEG__loc_0;
                        if (__GENERATED_PEG__loc_0 >= 0)
                        {
                            // spec runs from the end of the type's trailing whitespace to after
                            // '?' and its whitespace, so the Location set below ends after that
                            // trailing whitespace too.
                            spec = new Nemerle.Peg.NToken(__GENERATED_PEG__loc_0_kw, nul);
                        }
                        // When nullableSpecifier fails, nul and therefore res are -1; spec keeps
                        // its default value but is not read, since the handler runs only for a
                        // non-negative res.
                        res = nul;
                    }
                    else
                        res = -1;
                } while (false);
                // The end is stored for failures as well as successes, so a failed attempt at this
                // position is also answered from the cache next time.
                __GENERATED_PEG__Memeoize_End__anyTypeWithSpecifier_2__ = res;
                if (res >= 0)
                {
                    // The node is cached after its Location is set, so a later cache hit hands
                    // back this same object rather than building a new one.
                    result = anyTypeWithSpecifier_2(tname, spec);
                    result.Location = new Nemerle.Peg.Location(_parsingSource, tname.StartPos, spec.EndPos);
                    __GENERATED_PEG__Memeoize_Res__anyTypeWithSpecifier_2__ = result;
                }
                else if (__GENERATED_PEG__MaxRollback___anyTypeWithSpecifier_2__ < pos)
                    __GENERATED_PEG__MaxRollback___anyTypeWithSpecifier_2__ = pos;
            }
            // On success this is past the whole match including trailing whitespace; on failure it
            // is -1.
            return res;
        }

        /// <summary>
        /// Chooses between the array form and the nullable form of a type and passes the winner
        /// through the anyTypeWithSpecifier handler, which returns it unchanged. A plain type with
        /// neither ranks nor '?' fails here, and castOperator then falls back to castSuffix_3 for
        /// it.
        /// </summary>
        private int __GENERATED_PEG__RULE__anyTypeWithSpecifier__(int pos, ref Expr result, string text)
        {
            CSharpParser.Expr at1 = null;
            int res;
            if (__GENERATED_PEG__Memeoize_Pos__anyTypeWithSpecifier__ == pos)
            {
                if (__GENERATED_PEG__Memeoize_End__anyTypeWithSpecifier__ >= 0)
                    result = __GENERATED_PEG__Memeoize_Res__anyTypeWithSpecifier__;
                res = __GENERATED_PEG__Memeoize_End__anyTypeWithSpecifier__;
            }
            else
            {
                __GENERATED_PEG__Memeoize_Pos__anyTypeWithSpecifier__ = pos;
                do
                {
                    int __GENERATED_PEG__loc_0_kw;
                    // The order decides mixed forms. For int[]? the array alternative matches
                    // int[] and stops before the '?', leaving it for the caller. For int?[] the
                    // array alternative finds '?' where it needs '[' and fails, so the nullable
                    // alternative matches int? and leaves the [] unconsumed.
                    __GENERATED_PEG__loc_0_kw = __GENERATED_PEG__RULE__anyTypeWithSpecifier_1__(pos, ref at1, text);
                    // Both alternatives write at1, but the second runs only after the first
                    // failed, and a failing rule does not assign its result.
                    __GENERATED_PEG__loc_0_kw = __GENERATED_PEG__loc_0_kw >= 0 ? __GENERATED_PEG__loc_0_kw : __GENERATED_PEG__RULE__anyTypeWithSpecifier_2__(pos, ref at1, text);
                    res = __GENERATED_PEG__loc_0_kw;
                } while (false);
                __GENERATED_PEG__Memeoize_End__anyTypeWithSpecifier__ = res;
                if (res >= 0)
                {
                    result = anyTypeWithSpecifier(at1);
                    // The handler returns at1 itself, so this sets at1's own Location to the
                    // bounds it already had.
                    result.Location = new Nemerle.Peg.Location(_parsingSource, at1.StartPos, at1.EndPos);
                    __GENERATED_PEG__Memeoize_Res__anyTypeWithSpecifier__ = result;
                }
                else if (__GENERATED_PEG__MaxRollback___anyTypeWithSpecifier__ < pos)
                    __GENERATED_PEG__MaxRollback___anyTypeWithSpecifier__ = pos;
            }
            return res;
        }

        /// <summary>
        /// Matches the rest of a cast after '(' and whitespace when the type carries array ranks or
        /// a '?': the type, a ')' right after the type's whitespace, then whitespace. Unlike
        /// castSuffix_3 it does not examine the text after the ')', so a cast to an array or
        /// nullable type is accepted here whatever follows it.
        /// </summary>
        private int __GENERATED_PEG__RULE__castSuffix_2__(int pos, ref Expr result, string text)
        {
            char ch;
            CSharpParser.Expr atypeex = null;
            Nemerle.Peg.NToken p1 = new Nemerle.Peg.NToken();
            int res;
            if (__GENERATED_PEG__Memeoize_Pos__castSuffix_2__ == pos)
            {
                if (__GENERATED_PEG__Memeoize_End__castSuffix_2__ >= 0)
                    result = __GENERATED_PEG__Memeoize_Res__castSuffix_2__;
                res = __GENERATED_PEG__Memeoize_End__castSuffix_2__;
            }
            else
            {
                __GENERATED_PEG__Memeoize_Pos__castSuffix_2__ = pos;
                do
                {
                    int __GENERATED_PEG__loc_0_kw;
                    int __GENERATED_PEG__loc_0;
                    // anyTypeWithSpecifier ends after its trailing whitespace, so the ')' is
                    // tested at the very next character with no further skip.
                    __GENERATED_PEG__loc_0_kw = __GENERATED_PEG__RULE__anyTypeWithSpecifier__(pos, ref atypeex, text);
                    if (__GENERATED_PEG__loc_0_kw >= 0)
                    {
                        int s1_el_pos;
                        __GENERATED_PEG__loc_0 = -1;
                        s1_el_pos = __GENERATED_PEG__loc_0_kw;
                        // The length test guards the read at the end of the text; running out
                        // leaves loc_0 at -1 and the rule fails.
                        if (s1_el_pos < text.Length)
                        {
                            ch = text[s1_el_pos];
                            s1_el_pos++;
                            if (ch == ')')
                            {
                                __GENERATED_PEG__loc_0 = s1_el_pos;
                            }
                        }
                        if (__GENERATED_PEG__loc_0 >= 0)
                        {
                            // p1 runs from the end of the type's whitespace through the ')', and
                            // becomes the end of the node's Location below.
                            p1 = new Nemerle.Peg.NToken(__GENERATED_PEG__loc_0_kw, __GENERATED_PEG__loc_0);
                        }
                        int __GENERATED_PEG__ichain_0;
                        __GENERATED_PEG__ichain_0 = __GENERATED_PEG__loc_0;
                        // s never fails, so once the ')' matched the rule succeeds and ends after
                        // the whitespace that follows the ')'.
                        res = __GENERATED_PEG__ichain_0 < 0 ? -1 : __GENERATED_PEG__RULE__s__(__GENERATED_PEG__ichain_0, text);
                    }
                    else
                        res = -1;
                } while (false);
                __GENERATED_PEG__Memeoize_End__castSuffix_2__ = res;
                if (res >= 0)
                {
                    // castSuffix_2 returns atypeex itself, so the next line widens that type
                    // node's Location to end after the ')'; the node is the same object that
                    // anyTypeWithSpecifier's memo may hold.
                    result = castSuffix_2(atypeex, p1);
                    result.Location = new Nemerle.Peg.Location(_parsingSource, atypeex.StartPos, p1.EndPos);
                    __GENERATED_PEG__Memeoize_Res__castSuffix_2__ = result;
                }
                else if (__GENERATED_PEG__MaxRollback___castSuffix_2__ < pos)
                    __GENERATED_PEG__MaxRollback___castSuffix_2__ = pos;
            }
            return res;
        }

        /// <summary>
        /// Matches a cast to a plain type, anyType followed by ')', but only when the text after
        /// the ')' and its whitespace can start an operand. That text is examined and not consumed,
        /// so on success the rule ends just after the whitespace following ')'. The operand starts
        /// accepted, tested in this order, are: '~'; '!' not followed by '='; '&amp;' not followed
        /// by a second '&amp;'; '('; an identifier-start character, unless one of two fixed
        /// two-character keywords followed by S stands there; '@'; or an optional prefixOperator
        /// followed by a literal.
        /// </summary>
        private int __GENERATED_PEG__RULE__castSuffix_3__(int pos, ref Expr result, string text)
        {
            char ch;
            CSharpParser.Expr atypeex = null;
            Nemerle.Peg.NToken p1 = new Nemerle.Peg.NToken();
            int res;
            if (__GENERATED_PEG__Memeoize_Pos__castSuffix_3__ == pos)
            {
                if (__GENERATED_PEG__Memeoize_End__castSuffix_3__ >= 0)
                    result = __GENERATED_PEG__Memeoize_Res__castSuffix_3__;
                res = __GENERATED_PEG__Memeoize_End__castSuffix_3__;
            }
            else
            {
                __GENERATED_PEG__Memeoize_Pos__castSuffix_3__ = pos;
                do
                {
                    int __GENERATED_PEG__loc_0_kw;
                    int __GENERATED_PEG__loc_1;
                    int __GENERATED_PEG__loc_0;
                    // anyType takes the type with no ranks or '?', which castSuffix_2 left
                    // unmatched.
                    __GENERATED_PEG__loc_0_kw = __GENERATED_PEG__RULE__anyType__(pos, ref atypeex, text);
                    if (__GENERATED_PEG__loc_0_kw >= 0)
                    {
                        int s1_el_pos;
                        __GENERATED_PEG__loc_0 = -1;
                        s1_el_pos = __GENERATED_PEG__loc_0_kw;
                        if (s1_el_pos < text.Length)
                        {
                            ch = text[s1_el_pos];
                            s1_el_pos++;
                            if (ch == ')')
                            {
                                __GENERATED_PEG__loc_0 = s1_el_pos;
                            }
                        }
                        if (__GENERATED_PEG__loc_0 >= 0)
                        {
                            p1 = new Nemerle.Peg.NToken(__GENERATED_PEG__loc_0_kw, __GENERATED_PEG__loc_0);
                        }
                        int __GENERATED_PEG__ochain_1;
                        __GENERATED_PEG__loc_1 = __GENERATED_PEG__loc_0;
                        // ochain_1 is the position after the ')' and its whitespace. Every operand
                        // test below starts from it, and on success it is also the rule's end.
                        __GENERATED_PEG__ochain_1 = __GENERATED_PEG__loc_1 < 0 ? -1 : __GENERATED_PEG__RULE__s__(__GENERATED_PEG__loc_1, text);
                        if (__GENERATED_PEG__ochain_1 >= 0)
                        {
                            int __GENERATED_PEG__loc_2;
                            int s2_el_pos;
                            __GENERATED_PEG__loc_2 = -1;
                            s2_el_pos = __GENERATED_PEG__ochain_1;
                            if (s2_el_pos < text.Length)
                            {
                                ch = text[s2_el_pos];
                                s2_el_pos++;
                                // A '~' directly after the cast accepts it, as in (T)~x; the
                                // remaining tests run only when this one fails.
                                if (ch == '~')
                                {
                                    __GENERATED_PEG__loc_2 = s2_el_pos;
                                }
                            }
                            int __GENERATED_PEG__loc_3;
                            if (__GENERATED_PEG__loc_2 < 0)
                            {
                                int __GENERATED_PEG__loc_4;
                                int s3_el_pos;
                                __GENERATED_PEG__loc_4 = -1;
                                s3_el_pos = __GENERATED_PEG__ochain_1;
                                if (s3_el_pos < text.Length)
                                {
                                    ch = text[s3_el_pos];
                                    s3_el_pos++;
                                    if (ch == '!')
                                    {
                                        __GENERATED_PEG__loc_4 = s3_el_pos;
                                    }
                                }
                                int __GENERATED_PEG__loc_5;
                                if (__GENERATED_PEG__loc_4 >= 0)
                                {
                                    int __GENERATED_PEG__loc_6;
                                    int s4_el_pos;
                                    __GENERATED_PEG__loc_6 = -1;
                                    s4_el_pos = __GENERATED_PEG__loc_4;
                                    if (s4_el_pos < text.Length)
                                    {
                                        ch = text[s4_el_pos];
                                        s4_el_pos++;
                                        if (ch == '=')
                                        {
                                            __GENERATED_PEG__loc_6 = s4_el_pos;
                                        }
                                    }
                                    // Negative lookahead: when '=' follows the '!', loc_6 is set
                                    // and loc_5 becomes -1, so (a) != b is not accepted through
                                    // this choice, while (T)!x is.
                                    __GENERATED_PEG__loc_5 = __GENERATED_PEG__loc_6 >= 0 ? -1 : __GENERATED_PEG__loc_4;
                                }
                                else
                                {
                                    __GENERATED_PEG__loc_5 = -1;
                                }
                                __GENERATED_PEG__loc_3 = __GENERATED_PEG__loc_5;
                                if (__GENERATED_PEG__loc_3 < 0)
                                {
                                    int __GENERATED_PEG__loc_7;
                                    int s5_el_pos;
                                    __GENERATED_PEG__loc_7 = -1;
                                    s5_el_pos = __GENERATED_PEG__ochain_1;
                                    if (s5_el_pos < text.Length)
                                    {
                                        ch = text[s5_el_pos];
                                        s5_el_pos++;
                                        if (ch == '&')
                                        {
                                            __GENERATED_PEG__loc_7 = s5_el_pos;
                                        }
                                    }
                                    int __GENERATED_PEG__loc_8;
                                    if (__GENERATED_PEG__loc_7 >= 0)
                                    {
                                        int __GENERATED_PEG__loc_9;
                                        int s6_el_pos;
                                        __GENERATED_PEG__loc_9 = -1;
                                        s6_el_pos = __GENERATED_PEG__loc_7;
                                        if (s6_el_pos < text.Length)
                                        {
                                            ch = text[s6_el_pos];
                                            s6_el_pos++;
                                            if (ch == '&')
                                            {
                                                __GENERATED_PEG__loc_9 = s6_el_pos;
                                            }
                                        }
                                        // The same pattern for '&': a single '&' accepts the cast,
                                        // as in (T)&x, while '&&' makes loc_8 -1 so (a) && b is
                                        // not accepted through this choice.
                                        __GENERATED_PEG__loc_8 = __GENERATED_PEG__loc_9 >= 0 ? -1 : __GENERATED_PEG__loc_7;
                                    }
                                    else
                                    {
                                        __GENERATED_PEG__loc_8 = -1;
                                    }
                                    __GENERATED_PEG__loc_3 = __GENERATED_PEG__loc_8;
                                    if (__GENERATED_PEG__loc_3 < 0)
                                    {
                                        int __GENERATED_PEG__loc_10;
                                        int s7_el_pos;
                                        __GENERATED_PEG__loc_10 = -1;
                                        s7_el_pos = __GENERATED_PEG__ochain_1;
                                        if (s7_el_pos < text.Length)
                                        {
                                            ch = text[s7_el_pos];
                                            s7_el_pos++;
                                            // An opening parenthesis after the cast, as in (T)(x),
                                            // accepts it.
                                            if (ch == '(')
                                            {
                                                __GENERATED_PEG__loc_10 = s7_el_pos;
                                            }
                                        }
                                        int __GENERATED_PEG__loc_11;
                                        if (__GENERATED_PEG__loc_10 < 0)
                                        {
                                            int __GENERATED_PEG__loc_12;
                                            int s8_pos;
                                            int k;
                                            int loopEnd;
                                            __GENERATED_PEG__loc_12 = -1;
                                            s8_pos = __GENERATED_PEG__ochain_1;
                                            k = 0;
                                            // Compares the first fixed two-character keyword one
                                            // character at a time; checking loopEnd <= text.Length
                                            // first keeps every read inside the text, and a
                                            // mismatch stops the loop with s8_pos short of
                                            // loopEnd.
                                            loopEnd = s8_pos + 2;
                                            if (loopEnd <= text.Length)
                                            {
                                                while (s8_pos < loopEnd && "\x61\x73"[k] == text[s8_pos])
                                                {
                                                    s8_pos++;
                                                    k++;
                                                }
                                                if (s8_pos == loopEnd)
                                                {
                                                    __GENERATED_PEG__loc_12 = s8_pos;
                                                }
                                            }
                                            int __GENERATED_PEG__ochain_2;
                                            // S fails when an identifier character follows, so a
                                            // longer name that only begins with the keyword is not
                                            // treated as the keyword and stays eligible for the
                                            // identifier test.
                                            __GENERATED_PEG__ochain_2 = __GENERATED_PEG__loc_12 < 0 ? -1 : __GENERATED_PEG__RULE__S__(__GENERATED_PEG__loc_12, text);
                                            if (__GENERATED_PEG__ochain_2 < 0)
                                            {
                                                int s9_pos;
                                                int k1;
                                                int loopEnd1;
                                                int __GENERATED_PEG__loc_14;
                                                __GENERATED_PEG__loc_14 = -1;
                                                s9_pos = __GENERATED_PEG__ochain_1;
                                                k1 = 0;
                                                loopEnd1 = s9_pos + 2;
                                                if (loopEnd1 <= text.Length)
                                                {
                                                    while (s9_pos < loopEnd1 && "\x69\x73"[k1] == text[s9_pos])
                                                    {
                                                        s9_pos++;
                                                        k1++;
                                                    }
                                                    if (s9_pos == loopEnd1)
                                                    {
                                                        __GENERATED_PEG__loc_14 = s9_pos;
                                                    }
                                                }
                                                // The second keyword is tried only when the first
                                                // one did not match with S after it; ochain_2 ends
                                                // up non-negative if either matched.
                                                __GENERATED_PEG__ochain_2 = __GENERATED_PEG__loc_14 < 0 ? -1 : __GENERATED_PEG__RULE__S__(__GENERATED_PEG__loc_14, text);
                                            }
                                            int __GENERATED_PEG__loc_16;
                                            // Negative lookahead: if either keyword matched,
                                            // loc_16 is -1 and the identifier-start test below is
                                            // skipped; otherwise that test runs at ochain_1
                                            // itself.
                                            __GENERATED_PEG__loc_16 = __GENERATED_PEG__ochain_2 >= 0 ? -1 : __GENERATED_PEG__ochain_1;
                                            int __GENERATED_PEG__loc_17;
                                            __GENERATED_PEG__loc_17 = -1;
                                            if (__GENERATED_PEG__loc_16 >= 0 && __GENERATED_PEG__loc_16 < text.Length)
                                            {
                                                ch = text[__GENERATED_PEG__loc_16];
                                                // Only the first character is tested; no identifier
                                                // is parsed, and loc_17 is used only to tell whether
                                                // the test passed.
                                                if (IsIdentifierStartChar(ch))
                                                {
                                                    __GENERATED_PEG__loc_17 = __GENERATED_PEG__loc_16 + 1;
                                                }
                                            }
                                            if (__GENERATED_PEG__loc_17 < 0)
                                            {
                                                int __GENERATED_PEG__loc_18;
                                                int s11_el_pos;
                                                __GENERATED_PEG__loc_18 = -1;
                                                s11_el_pos = __GENERATED_PEG__ochain_1;
                                                if (s11_el_pos < text.Length)
                                                {
                                                    ch = text[s11_el_pos];
                                                    s11_el_pos++;
                                                    // A '@' accepts the cast whether it starts a
                                                    // verbatim identifier or a verbatim string.
                                                    if (ch == '@')
                                                    {
                                                        __GENERATED_PEG__loc_18 = s11_el_pos;
                                                    }
                                                }
                                                if (__GENERATED_PEG__loc_18 < 0)
                                                {
                                                    int __GENERATED_PEG__loc_19;
                                                    // prefixOperator is optional: when it fails, literal
                                                    // runs at ochain_1 itself; when it matches, the
                                                    // literal must start after the operator's
                                                    // whitespace. So (T)-1 and (T)"s" are accepted
                                                    // through this last choice when no earlier test took
                                                    // them.
                                                    __GENERATED_PEG__loc_19 = __GENERATED_PEG__RULE__prefixOperator__(__GENERATED_PEG__ochain_1, text);
                                                    int __GENERATED_PEG__loc_20;
                                                    __GENERATED_PEG__loc_20 = __GENERATED_PEG__loc_19 < 0 ? __GENERATED_PEG__ochain_1 : __GENERATED_PEG__loc_19;
                                                    __GENERATED_PEG__loc_11 = __GENERATED_PEG__loc_20 < 0 ? -1 : __GENERATED_PEG__RULE__literal__(__GENERATED_PEG__loc_20, text);
                                                }
                                                else
                                                {
                                                    __GENERATED_PEG__loc_11 = __GENERATED_PEG__loc_18;
                                                }
                                            }
                                            else
                                            {
                                                __GENERATED_PEG__loc_11 = __GENERATED_PEG__loc_17;
                                            }
                                        }
                                        else
                                        {
                                            __GENERATED_PEG__loc_11 = __GENERATED_PEG__loc_10;
                                        }
                                        __GENERATED_PEG__loc_3 = __GENERATED_PEG__loc_11;
                                    }
                                }
                            }
                            else
                            {
                                __GENERATED_PEG__loc_3 = __GENERATED_PEG__loc_2;
                            }
                            // Every choice only tests the text, so on success the result is
                            // ochain_1 and the following operand is left for unaryExpression. When
                            // none matches, res is -1 and castOperator fails, so the parenthesized
                            // text is later read by primaryExpression as an expression instead.
                            res = __GENERATED_PEG__loc_3 < 0 ? -1 : __GENERATED_PEG__ochain_1;
                        }
                        else
                            res = -1;
                    }
                    else
                        res = -1;
                } while (false);
                __GENERATED_PEG__Memeoize_End__castSuffix_3__ = res;
                if (res >= 0)
                {
                    // castSuffix_3 returns atypeex itself too, so this Location again ends after
                    // the ')'.
                    result = castSuffix_3(atypeex, p1);
                    result.Location = new Nemerle.Peg.Location(_parsingSource, atypeex.StartPos, p1.EndPos);
                    __GENERATED_PEG__Memeoize_Res__castSuffix_3__ = result;
                }
                else if (__GENERATED_PEG__MaxRollback___castSuffix_3__ < pos)
                    __GENERATED_PEG__MaxRollback___castSuffix_3__ = pos;
            }
            return res;
        }

        /// <summary>
        /// Matches '(' and whitespace, then one of the three cast suffixes, tried as castSuffix_1,
        /// castSuffix_2, then castSuffix_3. The first that succeeds supplies both the end position
        /// and ex, the type node whose span already runs through the ')'. The handler wraps ex in a
        /// CastOperator, and unaryExpression tells casts apart from prefix operators by that type.
        /// </summary>
        private int __GENERATED_PEG__RULE__castOperator__(int pos, ref Nemerle.Peg.Located result, string text)
        {
            char ch;
            Nemerle.Peg.NToken p1 = new Nemerle.Peg.NToken();
            CSharpParser.Expr ex = null;
            int res;
            if (__GENERATED_PEG__Memeoize_Pos__castOperator__ == pos)
            {
                if (__GENERATED_PEG__Memeoize_End__castOperator__ >= 0)
                    result = __GENERATED_PEG__Memeoize_Res__castOperator__;
                res = __GENERATED_PEG__Memeoize_End__castOperator__;
            }
            else
            {
                __GENERATED_PEG__Memeoize_Pos__castOperator__ = pos;
                do
                {
                    int __GENERATED_PEG__loc_0;
                    int s1_el_pos;
                    __GENERATED_PEG__loc_0 = -1;
                    s1_el_pos = pos;
                    if (s1_el_pos < text.Length)
                    {
                        ch = text[s1_el_pos];
                        s1_el_pos++;
                        // Without a '(' at pos, loc_0 stays -1, p1 is never set, and both nested
                        // blocks fall through to res = -1.
                        if (ch == '(')
                        {
                            __GENERATED_PEG__loc_0 = s1_el_pos;
                        }
                    }
                    if (__GENERATED_PEG__loc_0 >= 0)
                    {
                        p1 = new Nemerle.Peg.NToken(pos, __GENERATED_PEG__loc_0);
                    }
                    do
                    {
                        int __GENERATED_PEG__loc_1;
                        int __GENERATED_PEG__ichain_0;
                        __GENERATED_PEG__loc_1 = __GENERATED_PEG__loc_0;
                        __GENERATED_PEG__ichain_0 = __GENERATED_PEG__loc_1;
                        if (__GENERATED_PEG__ichain_0 >= 0)
                        {
                            int gseq_1;
                            gseq_1 = __GENERATED_PEG__ichain_0;
                            // The whitespace after '(' is skipped here, so every cast suffix
                            // starts at the type's first character.
                            gseq_1 = __GENERATED_PEG__RULE__s__(gseq_1, text);
                            if (gseq_1 >= 0)
                            {
                                int gseq_3;
                                // castSuffix_1 accepts a keyword type and its ')' whatever
                                // follows, for example (int)+x, with no operand test. Only when it
                                // fails do the specifier form and then the checked plain-type form
                                // run.
                                gseq_3 = __GENERATED_PEG__RULE__castSuffix_1__(gseq_1, ref ex, text);
                                if (gseq_3 < 0)
                                {
                                    int __GENERATED_PEG__loc_2;
                                    int __GENERATED_PEG__loc_3;
                                    __GENERATED_PEG__loc_2 = __GENERATED_PEG__RULE__castSuffix_2__(gseq_1, ref ex, text);
                                    // castSuffix_2 and castSuffix_3 start at the same gseq_1, and
                                    // the second runs only when the first failed; ex is written
                                    // only by the one that succeeded.
                                    __GENERATED_PEG__loc_3 = __GENERATED_PEG__loc_2 >= 0 ? __GENERATED_PEG__loc_2 : __GENERATED_PEG__RULE__castSuffix_3__(gseq_1, ref ex, text);
                                    res = __GENERATED_PEG__loc_3;
                                }
                                else
                                    res = gseq_3;
                            }
                            else
                                res = -1;
                        }
                        else
                            res = -1;
                    } while (false);
                } while (false);
                __GENERATED_PEG__Memeoize_End__castOperator__ = res;
                if (res >= 0)
                {
                    result = castOperator(p1, ex);
                    // The cast operator's span starts at the '(' and ends where ex ends, which the
                    // cast suffix rules already moved past the ')'.
                    result.Location = new Nemerle.Peg.Location(_parsingSource, p1.StartPos, ex.EndPos);
                    __GENERATED_PEG__Memeoize_Res__castOperator__ = result;
                }
                else if (__GENERATED_PEG__MaxRollback___castOperator__ < pos)
                    __GENERATED_PEG__MaxRollback___castOperator__ = pos;
            }
            return res;
        }

        /// <summary>
        /// Matches a range variable with no type: an identifier, then a fixed two-character keyword
        /// starting right where identifier stopped, then S, then a full expression. Testing the
        /// keyword with no skip works because identifier has already consumed the whitespace after
        /// the name.
        /// </summary>
        private int __GENERATED_PEG__RULE__fromClause_1__(int pos, ref CSharpParser.QueryExpr result, string text)
        {
            CSharpParser.Identifier id = null;
            Nemerle.Peg.NToken p1 = new Nemerle.Peg.NToken();
            CSharpParser.Expr ex = null;
            int res;
            if (__GENERATED_PEG__Memeoize_Pos__fromClause_1__ == pos)
            {
                if (__GENERATED_PEG__Memeoize_End__fromClause_1__ >= 0)
                    result = __GENERATED_PEG__Memeoize_Res__fromClause_1__;
                res = __GENERATED_PEG__Memeoize_End__fromClause_1__;
            }
            else
            {
                __GENERATED_PEG__Memeoize_Pos__fromClause_1__ = pos;
                do
                {
                    int __GENERATED_PEG__loc_0;
                    __GENERATED_PEG__loc_0 = __GENERATED_PEG__RULE__identifier__(pos, ref id, text);
                    if (__GENERATED_PEG__loc_0 >= 0)
                    {
                        int __GENERATED_PEG__loc_1;
                        int s1_pos;
                        int k;
                        int loopEnd;
                        __GENERATED_PEG__loc_1 = -1;
                        s1_pos = __GENERATED_PEG__loc_0;
                        k = 0;
                        loopEnd = s1_pos + 2;
                        if (loopEnd <= text.Length)
                        {
                            // Compares the keyword one character at a time; the length test above
                            // keeps every read inside the text, and a mismatch leaves s1_pos short
                            // of loopEnd.
                            while (s1_pos < loopEnd && "\x69\x6e"[k] == text[s1_pos])
                            {
                                s1_pos++;
                                k++;
                            }
                            if (s1_pos == loopEnd)
                            {
                                __GENERATED_PEG__loc_1 = s1_pos;
                            }
                        }
                        if (__GENERATED_PEG__loc_1 >= 0)
                        {
                            p1 = new Nemerle.Peg.NToken(__GENERATED_PEG__loc_0, __GENERATED_PEG__loc_1);
                        }
                        int __GENERATED_PEG__ochain_1;
                        __GENERATED_PEG__ochain_1 = __GENERATED_PEG__loc_1;
                        int __GENERATED_PEG__ichain_1;
                        __GENERATED_PEG__ichain_1 = __GENERATED_PEG__ochain_1;
                        if (__GENERATED_PEG__ichain_1 >= 0)
                        {
                            int gseq_1;
                            gseq_1 = __GENERATED_PEG__ichain_1;
                            // S rejects the keyword when an identifier character follows it, so a
                            // name that merely begins with the keyword is not taken for it and the
                            // clause fails.
                            gseq_1 = __GENERATED_PEG__RULE__S__(gseq_1, text);
                            // The source expression is a full expression. binaryExpression stops
                            // at the first token that is not a binary operator, which lets
                            // queryExpression find its closing keyword right where this rule ends.
                            res = gseq_1 < 0 ? -1 : __GENERATED_PEG__RULE__expression__(gseq_1, ref ex, text);
                        }
                        else
                            res = -1;
                    }
                    else
                        res = -1;
                } while (false);
                __GENERATED_PEG__Memeoize_End__fromClause_1__ = res;
                if (res >= 0)
                {
                    result = fromClause_1(id, p1, ex);
                    // The Location spans from the identifier's start to the end of the source
                    // expression.
                    result.Location = new Nemerle.Peg.Location(_parsingSource, id.StartPos, ex.EndPos);
                    __GENERATED_PEG__Memeoize_Res__fromClause_1__ = result;
                }
                else if (__GENERATED_PEG__MaxRollback___fromClause_1__ < pos)
                    __GENERATED_PEG__MaxRollback___fromClause_1__ = pos;
            }
            return res;
        }

        /// <summary>
        /// Matches a range variable with an explicit type: anyType, then an identifier, then the
        /// same keyword, S and expression as fromClause_1. queryExpression tries it only after
        /// fromClause_1 fails, as when a type name comes before the variable and the keyword is not
        /// found right after the first identifier.
        /// </summary>
        private int __GENERATED_PEG__RULE__fromClause_2__(int pos, ref CSharpParser.QueryExpr result, string text)
        {
            CSharpParser.Expr atyp = null;
            CSharpParser.Identifier id = null;
            Nemerle.Peg.NToken p1 = new Nemerle.Peg.NToken();
            CSharpParser.Expr ex = null;
            int res;
            if (__GENERATED_PEG__Memeoize_Pos__fromClause_2__ == pos)
            {
                if (__GENERATED_PEG__Memeoize_End__fromClause_2__ >= 0)
                    result = __GENERATED_PEG__Memeoize_Res__fromClause_2__;
                res = __GENERATED_PEG__Memeoize_End__fromClause_2__;
            }
            else
            {
                __GENERATED_PEG__Memeoize_Pos__fromClause_2__ = pos;
                do
                {
                    int __GENERATED_PEG__loc_0;
                    int __GENERATED_PEG__ichain_0;
                    __GENERATED_PEG__loc_0 = __GENERATED_PEG__RULE__anyType__(pos, ref atyp, text);
                    __GENERATED_PEG__ichain_0 = __GENERATED_PEG__loc_0;
                    if (__GENERATED_PEG__ichain_0 >= 0)
                    {
                        int __GENERATED_PEG__loc_1;
                        // anyType ends after its trailing whitespace, so the identifier is read
                        // starting exactly at ichain_0.
                        __GENERATED_PEG__loc_1 = __GENERATED_PEG__RULE__identifier__(__GENERATED_PEG__ichain_0, ref id, text);
                        if (__GENERATED_PEG__loc_1 >= 0)
                        {
                            int __GENERATED_PEG__loc_2;
                            int s1_pos;
                            int k;
                            int loopEnd;
                            __GENERATED_PEG__loc_2 = -1;
                            s1_pos = __GENERATED_PEG__loc_1;
                            k = 0;
                            loopEnd = s1_pos + 2;
                            if (loopEnd <= text.Length)
                            {
                                while (s1_pos < loopEnd && "\x69\x6e"[k] == text[s1_pos])
                                {
                                    s1_pos++;
                                    k++;
                                }
                                if (s1_pos == loopEnd)
                                {
                                    __GENERATED_PEG__loc_2 = s1_pos;
                                }
                            }
                            if (__GENERATED_PEG__loc_2 >= 0)
                            {
                                p1 = new Nemerle.Peg.NToken(__GENERATED_PEG__loc_1, __GENERATED_PEG__loc_2);
                            }
                            int __GENERATED_PEG__ochain_1;
                            __GENERATED_PEG__ochain_1 = __GENERATED_PEG__loc_2;
                            int __GENERATED_PEG__ichain_1;
                            __GENERATED_PEG__ichain_1 = __GENERATED_PEG__ochain_1;
                            if (__GENERATED_PEG__ichain_1 >= 0)
                            {
                                int gseq_1;
                                gseq_1 = __GENERATED_PEG__ichain_1;
                                gseq_1 = __GENERATED_PEG__RULE__S__(gseq_1, text);
                                res = gseq_1 < 0 ? -1 : __GENERATED_PEG__RULE__expression__(gseq_1, ref ex, text);
                            }
                            else
                                res = -1;
                        }
                        else
                            res = -1;
                    }
                    else
                        res = -1;
                } while (false);
                __GENERATED_PEG__Memeoize_End__fromClause_2__ = res;
                if (res >= 0)
                {
                    result = fromClause_2(atyp, id, p1, ex);
                    // This Location starts at the type, not at the identifier as in fromClause_1.
                    result.Location = new Nemerle.Peg.Location(_parsingSource, atyp.StartPos, ex.EndPos);
                    __GENERATED_PEG__Memeoize_Res__fromClause_2__ = result;
                }
                else if (__GENERATED_PEG__MaxRollback___fromClause_2__ < pos)
                    __GENERATED_PEG__MaxRollback___fromClause_2__ = pos;
            }
            return res;
        }

        /// <summary>
        /// The snapshot being parsed. Parse sets it before the first rule runs, and every Location
        /// built by the rules and handlers, and every GetText call, reads from it.
        /// </summary>
        private Nemerle.Peg.SourceSnapshot _parsingSource;

        /// <summary>
        /// Each memoized rule owns four fields. Memeoize_Pos is the start position of its last
        /// attempt; Parse resets it to -1, which no call uses. Memeoize_End is that attempt's end,
        /// or -1 for a failure. Memeoize_Res is the node built on success. MaxRollback is the
        /// furthest start position at which the rule has failed.
        /// </summary>
        private int __GENERATED_PEG__Memeoize_Pos__castOperator__;
        private int __GENERATED_PEG__Memeoize_End__castOperator__;
        /// <summary>
        /// castOperator caches a Nemerle.Peg.Located rather than an Expr, matching the type its
        /// rule and handler return.
        /// </summary>
        private Nemerle.Peg.Located __GENERATED_PEG__Memeoize_Res__castOperator__;
        private int __GENERATED_PEG__MaxRollback___castOperator__;
        private int __GENERATED_PEG__Memeoize_Pos__castSuffix_1__;
        private int __GENERATED_PEG__Memeoize_End__castSuffix_1__;
        private Expr __GENERATED_PEG__Memeoize_Res__castSuffix_1__;
        private int __GENERATED_PEG__MaxRollback___castSuffix_1__;
        private int __GENERATED_PEG__Memeoize_Pos__castSuffix_2__;
        private int __GENERATED_PEG__Memeoize_End__castSuffix_2__;
        private Expr __GENERATED_PEG__Memeoize_Res__castSuffix_2__;
        private int __GENERATED_PEG__MaxRollback___castSuffix_2__;
        private int __GENERATED_PEG__Memeoize_Pos__castSuffix_3__;
        private int __GENERATED_PEG__Memeoize_End__castSuffix_3__;
        private Expr __GENERATED_PEG__Memeoize_Res__castSuffix_3__;
        private int __GENERATED_PEG__MaxRollback___castSuffix_3__;
        private int __GENERATED_PEG__Memeoize_Pos__anyTypeWithSpecifier__;
        private int __GENERATED_PEG__Memeoize_End__anyTypeWithSpecifier__;
        private Expr __GENERATED_PEG__Memeoize_Res__anyTypeWithSpecifier__;
        private int __GENERATED_PEG__MaxRollback___anyTypeWithSpecifier__;
        private int __GENERATED_PEG__Memeoize_Pos__anyTypeWithSpecifier_1__;
        private int __GENERATED_PEG__Memeoize_End__anyTypeWithSpecifier_1__;
        private Expr __GENERATED_PEG__Memeoize_Res__anyTypeWithSpecifier_1__;
        private int __GENERATED_PEG__MaxRollback___anyTypeWithSpecifier_1__;
        private int __GENERATED_PEG__Memeoize_Pos__anyTypeWithSpecifier_2__;
        private int __GENERATED_PEG__Memeoize_End__anyTypeWithSpecifier_2__;
        private Expr __GENERATED_PEG__Memeoize_Res__anyTypeWithSpecifier_2__;
        private int __GENERATED_PEG__MaxRollback___anyTypeWithSpecifier_2__;
        private int __GENERATED_PEG__Memeoize_Pos__fromClause_1__;
        private int __GENERATED_PEG__Memeoize_End__fromClause_1__;
        /// <summary>
        /// The two from-clause rules cache QueryExpr nodes, the type their handlers return.
        /// </summary>
        private QueryExpr __GENERATED_PEG__Memeoize_Res__fromClause_1__;
        private int __GENERATED_PEG__MaxRollback___fromClause_1__;
        private int __GENERATED_PEG__Memeoize_Pos__fromClause_2__;
        private int __GENERATED_PEG__Memeoize_End__fromClause_2__;
        private QueryExpr __GENERATED_PEG__Memeoize_Res__fromClause_2__;
        private int __GENERATED_PEG__MaxRollback___fromClause_2__;
        private int __GENERATED_PEG__Memeoize_Pos__identifier__;
        private int __GENERATED_PEG__Memeoize_End__identifier__;
        /// <summary>
        /// identifier caches an Identifier, the node typeName and both from-clause rules take as
        /// input.
        /// </summary>
        private Identifier __GENERATED_PEG__Memeoize_Res__identifier__;
        private int __GENERATED_PEG__MaxRollback___identifier__;
        private int __GENERATED_PEG__Memeoize_Pos__predefinedType__;
        private int __GENERATED_PEG__Memeoize_End__predefinedType__;
        private Expr __GENERATED_PEG__Memeoize_Res__predefinedType__;
        private int __GENERATED_PEG__MaxRollback___predefinedType__;
        private int __GENERATED_PEG__Memeoize_Pos__typeName__;
        private int __GENERATED_PEG__Memeoize_End__typeName__;
        private Expr __GENERATED_PEG__Memeoize_Res__typeName__;
        private int __GENERATED_PEG__MaxRollback___typeName__;
        private int __GENERATED_PEG__Memeoize_Pos__anyType__;
        private int __GENERATED_PEG__Memeoize_End__anyType__;
        private Expr __GENERATED_PEG__Memeoize_Res__anyType__;
        private int __GENERATED_PEG__MaxRollback___anyType__;
        private int __GENERATED_PEG__Memeoize_Pos__primaryExpression__;
        private int __GENERATED_PEG__Memeoize_End__primaryExpression__;
        private Expr __GENERATED_PEG__Memeoize_Res__primaryExpression__;
        private int __GENERATED_PEG__MaxRollback___primaryExpression__;
        private int __GENERATED_PEG__Memeoize_Pos__unaryExpression__;
        private int __GENERATED_PEG__Memeoize_End__unaryExpression__;
        private Expr __GENERATED_PEG__Memeoize_Res__unaryExpression__;
        private int __GENERATED_PEG__MaxRollback___unaryExpression__;
        private int __GENERATED_PEG__Memeoize_Pos__binaryExpression__;
        private int __GENERATED_PEG__Memeoize_End__binaryExpression__;
        private Expr __GENERATED_PEG__Memeoize_Res__binaryExpression__;
        private int __GENERATED_PEG__MaxRollback___binaryExpression__;
        private int __GENERATED_PEG__Memeoize_Pos__queryExpression__;
        private int __GENERATED_PEG__Memeoize_End__queryExpression__;
        private Expr __GENERATED_PEG__Memeoize_Res__queryExpression__;
        private int __GENERATED_PEG__MaxRollback___queryExpression__;
        private int __GENERATED_PEG__Memeoize_Pos__expression__;
        private int __GENERATED_PEG__Memeoize_End__expression__;
        private Expr __GENERATED_PEG__Memeoize_Res__expression__;
        private int __GENERATED_PEG__MaxRollback___expression__;
        private int __GENERATED_PEG__Memeoize_Pos__start__;
        private int __GENERATED_PEG__Memeoize_End__start__;
        private Expr __GENERATED_PEG__Memeoize_Res__start__;
        private int __GENERATED_PEG__MaxRollback___start__;

        // bool byte char decimal double float int long object sbyte short string uint ulong ushort
        private static readonly string[] PredefinedTypeKeywords =
        {
            "\x62\x6f\x6f\x6c", "\x62\x79\x74\x65", "\x63\x68\x61\x72", "\x64\x65\x63\x69\x6d\x61\x6c",
            "\x64\x6f\x75\x62\x6c\x65", "\x66\x6c\x6f\x61\x74", "\x69\x6e\x74", "\x6c\x6f\x6e\x67",
            "\x6f\x62\x6a\x65\x63\x74", "\x73\x62\x79\x74\x65", "\x73\x68\x6f\x72\x74", "\x73\x74\x72\x69\x6e\x67",
            "\x75\x69\x6e\x74", "\x75\x6c\x6f\x6e\x67", "\x75\x73\x68\x6f\x72\x74"
        };

        // true false null
        private static readonly string[] LiteralKeywords = { "\x74\x72\x75\x65", "\x66\x61\x6c\x73\x65", "\x6e\x75\x6c\x6c" };

        // The binary operators, longest first so that "&&" is not read as "&", with their precedence.
        private static readonly string[] BinaryOperators =
            { "||", "&&", "==", "!=", "<=", ">=", "<<", ">>", "|", "^", "&", "<", ">", "+", "-", "*", "/", "%" };
        /// <summary>
        /// Indexed in step with BinaryOperators, so both arrays must keep the same length and
        /// order: BinaryPrecedence[i] is the binding strength of BinaryOperators[i], and a larger
        /// number binds tighter, for example '*' at 10 above '+' at 9. Every entry is at least 1
        /// because the binaryExpression handler uses 0 as its end marker, which must be lower than
        /// all of them.
        /// </summary>
        private static readonly int[] BinaryPrecedence = { 1, 2, 6, 6, 7, 7, 8, 8, 3, 4, 5, 7, 7, 9, 9, 10, 10, 10 };

        /// <summary>Parses the whole text as one expression; returns null when it is not one.</summary>
        public Expr Parse(Nemerle.Peg.SourceSnapshot source)
        {
            // Set before any rule runs, because the rules build every Location from it and the
            // handlers read token text from it.
            _parsingSource = source;
            // The memo is instance state, so each parse resets every rule's cached position to -1,
            // which no real start position equals. End and Res are left as they are; they are read
            // only after a position match, and each attempt writes them before that can happen.
            // MaxRollback starts again at -1 as well.
            __GENERATED_PEG__Memeoize_Pos__castOperator__ = -1;
            __GENERATED_PEG__MaxRollback___castOperator__ = -1;
            __GENERATED_PEG__Memeoize_Pos__castSuffix_1__ = -1;
            __GENERATED_PEG__MaxRollback___castSuffix_1__ = -1;
            __GENERATED_PEG__Memeoize_Pos__castSuffix_2__ = -1;
            __GENERATED_PEG__MaxRollback___castSuffix_2__ = -1;
            __GENERATED_PEG__Memeoize_Pos__castSuffix_3__ = -1;
            __GENERATED_PEG__MaxRollback___castSuffix_3__ = -1;
            __GENERATED_PEG__Memeoize_Pos__anyTypeWithSpecifier__ = -1;
            __GENERATED_PEG__MaxRollback___anyTypeWithSpecifier__ = -1;
            __GENERATED_PEG__Memeoize_Pos__anyTypeWithSpecifier_1__ = -1;
            __GENERATED_PEG__MaxRollback___anyTypeWithSpecifier_1__ = -1;
            __GENERATED_PEG__Memeoize_Pos__anyTypeWithSpecifier_2__ = -1;
            __GENERATED_PEG__MaxRollback___anyTypeWithSpecifier_2__ = -1;
            __GENERATED_PEG__Memeoize_Pos__fromClause_1__ = -1;
            __GENERATED_PEG__MaxRollback___fromClause_1__ = -1;
            __GENERATED_PEG__Memeoize_Pos__fromClause_2__ = -1;
            __GENERATED_PEG__MaxRollback___fromClause_2__ = -1;
            __GENERATED_PEG__Memeoize_Pos__identifier__ = -1;
            __GENERATED_PEG__MaxRollback___identifier__ = -1;
            __GENERATED_PEG__Memeoize_Pos__predefinedType__ = -1;
            __GENERATED_PEG__MaxRollback___predefinedType__ = -1;
            __GENERATED_PEG__Memeoize_Pos__typeName__ = -1;
            __GENERATED_PEG__MaxRollback___typeName__ = -1;
            __GENERATED_PEG__Memeoize_Pos__anyType__ = -1;
            __GENERATED_PEG__MaxRollback___anyType__ = -1;
            __GENERATED_PEG__Memeoize_Pos__primaryExpression__ = -1;
            __GENERATED_PEG__MaxRollback___primaryExpression__ = -1;
            __GENERATED_PEG__Memeoize_Pos__unaryExpression__ = -1;
            __GENERATED_PEG__MaxRollback___unaryExpression__ = -1;
            __GENERATED_PEG__Memeoize_Pos__binaryExpression__ = -1;
            __GENERATED_PEG__MaxRollback___binaryExpression__ = -1;
            __GENERATED_PEG__Memeoize_Pos__queryExpression__ = -1;
            __GENERATED_PEG__MaxRollback___queryExpression__ = -1;
            __GENERATED_PEG__Memeoize_Pos__expression__ = -1;
            __GENERATED_PEG__MaxRollback___expression__ = -1;
            __GENERATED_PEG__Memeoize_Pos__start__ = -1;
            __GENERATED_PEG__MaxRollback___start__ = -1;
            // result stays null unless start succeeds, because a failing rule never assigns its
            // result.
            Expr result = null;
            // start succeeds only when the whole text is one expression, so leftover text or a
            // text holding nothing but whitespace gives null.
            return __GENERATED_PEG__RULE__start__(0, ref result, source.Text) >= 0 ? result : null;
        }

        // s: whitespace, line breaks included. Never fails.
        private int __GENERATED_PEG__RULE__s__(int pos, string text)
        {
            // char.IsWhiteSpace accepts tabs, line breaks and every other whitespace character;
            // with none present the result is pos itself, so this rule never fails and never moves
            // backward.
            int pos2 = pos;
            while (pos2 < text.Length && char.IsWhiteSpace(text[pos2]))
                pos2++;
            return pos2;
        }

        // S: s, but not where an identifier goes on.
        private int __GENERATED_PEG__RULE__S__(int pos, string text)
        {
            // Fails only when the next character could continue an identifier; at the end of the
            // text, or before any other character, it skips whitespace like s. This is how a
            // keyword is kept from matching the first part of a longer name.
            if (__GENERATED_PEG__RULE__identifierPartCharacters__(pos, text) >= 0)
                return -1;
            return __GENERATED_PEG__RULE__s__(pos, text);
        }

        private int __GENERATED_PEG__RULE__identifierPartCharacters__(int pos, string text)
        {
            // At the end of the text no character can continue an identifier, which also makes S
            // succeed there.
            if (pos >= text.Length)
                return -1;
            char ch = text[pos];
            // Every start character may also continue an identifier.
            if (IsIdentifierStartChar(ch))
                return pos + 1;
            // The five listed Unicode categories cover decimal digits, connector punctuation,
            // non-spacing and spacing combining marks, and format characters; any other character
            // fails.
            switch (char.GetUnicodeCategory(ch))
            {
                case System.Globalization.UnicodeCategory.DecimalDigitNumber:
                case System.Globalization.UnicodeCategory.ConnectorPunctuation:
                case System.Globalization.UnicodeCategory.NonSpacingMark:
                case System.Globalization.UnicodeCategory.SpacingCombiningMark:
                case System.Globalization.UnicodeCategory.Format:
                    return pos + 1;
            }
            return -1;
        }

        private int __GENERATED_PEG__RULE__identifierBody__(int pos, string text)
        {
            // The first character must pass IsIdentifierStartChar; after it, part characters are
            // taken one at a time until one fails. The result is the position after the last one,
            // without trailing whitespace, which identifier adds.
            if (pos >= text.Length || !IsIdentifierStartChar(text[pos]))
                return -1;
            int pos2 = pos + 1;
            while (true)
            {
                int next = __GENERATED_PEG__RULE__identifierPartCharacters__(pos2, text);
                if (next < 0)
                    break;
                pos2 = next;
            }
            return pos2;
        }

        // nullableSpecifier: '?' s
        private int __GENERATED_PEG__RULE__nullableSpecifier__(int pos, string text)
        {
            // The '?' must be at pos with no whitespace before it; the result includes the
            // whitespace after the '?'.
            if (pos < text.Length && text[pos] == '?')
                return __GENERATED_PEG__RULE__s__(pos + 1, text);
            return -1;
        }

        // prefixOperator: "++" / "--" / "+" / "-" / "!" / "~" / "&", then s
        private int __GENERATED_PEG__RULE__prefixOperator__(int pos, string text)
        {
            int lastPos = -1;
            if (pos < text.Length)
            {
                char ch = text[pos];
                // A doubled '+' or '-' is tested first, so "++" and "--" are each one operator;
                // for "+-" only the '+' is taken and the '-' is left for the next call.
                if ((ch == '+' || ch == '-') && pos + 1 < text.Length && text[pos + 1] == ch)
                    lastPos = pos + 2;
                else if (ch == '+' || ch == '-' || ch == '!' || ch == '~' || ch == '&')
                    lastPos = pos + 1;
            }
            // The result includes the whitespace after the operator.
            return lastPos < 0 ? -1 : __GENERATED_PEG__RULE__s__(lastPos, text);
        }

        // literal: true / false / null, number, character, string, verbatim string; then s
        private int __GENERATED_PEG__RULE__literal__(int pos, string text)
        {
            int lastPos = -1;
            // Stops at the first keyword that matches and is followed by S. A keyword that matches
            // but runs into identifier characters leaves lastPos at -1, and the loop tries the
            // remaining keywords and then the other literal forms.
            for (int i = 0; i < LiteralKeywords.Length && lastPos < 0; i++)
            {
                string kw = LiteralKeywords[i];
                int s1_pos = pos;
                int k = 0;
                // loopEnd is past the keyword's last character; a keyword longer than the
                // remaining text is skipped without reading past the end.
                int loopEnd = s1_pos + kw.Length;
                if (loopEnd <= text.Length)
                {
                    while (s1_pos < loopEnd && kw[k] == text[s1_pos])
                    {
                        s1_pos++;
                        k++;
                    }
                    if (s1_pos == loopEnd)
                        lastPos = __GENERATED_PEG__RULE__S__(s1_pos, text);
                }
            }
            // The number, character, string and verbatim forms are tried only when no keyword
            // matched; each sets lastPos only on a complete match.
            if (lastPos < 0 && pos < text.Length)
            {
                char ch = text[pos];
                int pos2 = pos + 1;
                if (char.IsAsciiDigit(ch))
                {
                    // The hex form needs '0', then 'x' or 'X', then at least one hex digit, for
                    // example 0x1F. A "0x" with no hex digit after it falls to the decimal branch,
                    // which ends after the '0' and leaves the 'x'.
                    if (ch == '0' && pos2 + 1 < text.Length && (text[pos2] == 'x' || text[pos2] == 'X') && char.IsAsciiHexDigit(text[pos2 + 1]))
                    {
                        pos2 += 2;
                        while (pos2 < text.Length && char.IsAsciiHexDigit(text[pos2]))
                            pos2++;
                    }
                    else
                    {
                        while (pos2 < text.Length && char.IsAsciiDigit(text[pos2]))
                            pos2++;
                        // A '.' is taken only when a digit follows it, so in 1.ToString() the
                        // literal ends before the '.', while 3.25 is taken whole.
                        if (pos2 + 1 < text.Length && text[pos2] == '.' && char.IsAsciiDigit(text[pos2 + 1]))
                        {
                            pos2 += 2;
                            while (pos2 < text.Length && char.IsAsciiDigit(text[pos2]))
                                pos2++;
                        }
                        // The exponent is taken only when at least one digit follows the 'e' and
                        // its optional sign; for 1e+ the literal ends before the 'e'. For 3.5e-2
                        // the whole text is taken.
                        if (pos2 < text.Length && (text[pos2] == 'e' || text[pos2] == 'E'))
                        {
                            int exp = pos2 + 1;
                            if (exp < text.Length && (text[exp] == '+' || text[exp] == '-'))
                                exp++;
                            if (exp < text.Length && char.IsAsciiDigit(text[exp]))
                            {
                                pos2 = exp;
                                while (pos2 < text.Length && char.IsAsciiDigit(text[pos2]))
                                    pos2++;
                            }
                        }
                    }
                    // Suffix letters are taken in any number and order, for example 10UL or 2.5m;
                    // the string is just the set of letters accepted.
                    while (pos2 < text.Length && "uUlLfFdDmM".IndexOf(text[pos2]) >= 0)
                        pos2++;
                    lastPos = pos2;
                }
                else if (ch == '\'' || ch == '"')
                {
                    // A backslash takes the next character with it.
                    while (pos2 < text.Length && text[pos2] != ch && text[pos2] != '\n' && text[pos2] != '\r')
                        pos2 += text[pos2] == '\\' ? 2 : 1;
                    // The loop stops at the matching quote, at a line break, or at the end of the
                    // text; only the matching quote completes the literal. For "a\"b" the
                    // backslash skips the escaped quote, so the literal ends at the final quote. A
                    // trailing backslash can step pos2 past the end, and this test then fails.
                    if (pos2 < text.Length && text[pos2] == ch)
                        lastPos = pos2 + 1;
                }
                else if (ch == '@' && pos2 < text.Length && text[pos2] == '"')
                {
                    // Inside a verbatim string "" stands for one quote.
                    pos2++;
                    // The loop goes on while the character is not a quote, or is a quote with a
                    // second quote after it; a doubled quote is skipped as a pair. For @"a""b" it
                    // stops at the final quote.
                    while (pos2 < text.Length && (text[pos2] != '"' || (pos2 + 1 < text.Length && text[pos2 + 1] == '"')))
                        pos2 += text[pos2] == '"' ? 2 : 1;
                    // Reaching the end of the text without a closing quote that stands alone makes
                    // the literal fail.
                    if (pos2 < text.Length)
                        lastPos = pos2 + 1;
                }
            }
            // Every literal form ends by skipping whitespace; after a keyword, S has already done
            // so and this s adds nothing.
            return lastPos < 0 ? -1 : __GENERATED_PEG__RULE__s__(lastPos, text);
        }

        // identifier: '@'? identifierBody s
        private int __GENERATED_PEG__RULE__identifier__(int pos, ref Identifier result, string text)
        {
            Nemerle.Peg.NToken at = new Nemerle.Peg.NToken();
            Nemerle.Peg.NToken body = new Nemerle.Peg.NToken();
            int res;
            if (__GENERATED_PEG__Memeoize_Pos__identifier__ == pos)
            {
                if (__GENERATED_PEG__Memeoize_End__identifier__ >= 0)
                    result = __GENERATED_PEG__Memeoize_Res__identifier__;
                res = __GENERATED_PEG__Memeoize_End__identifier__;
            }
            else
            {
                __GENERATED_PEG__Memeoize_Pos__identifier__ = pos;
                do
                {
                    int __GENERATED_PEG__loc_0 = pos;
                    // The '@' is optional; at covers it, or is empty when it is absent, and the
                    // body must start right after it.
                    if (__GENERATED_PEG__loc_0 < text.Length && text[__GENERATED_PEG__loc_0] == '@')
                        __GENERATED_PEG__loc_0++;
                    at = new Nemerle.Peg.NToken(pos, __GENERATED_PEG__loc_0);
                    int __GENERATED_PEG__loc_1 = __GENERATED_PEG__RULE__identifierBody__(__GENERATED_PEG__loc_0, text);
                    if (__GENERATED_PEG__loc_1 >= 0)
                    {
                        body = new Nemerle.Peg.NToken(__GENERATED_PEG__loc_0, __GENERATED_PEG__loc_1);
                        // The identifier ends after its trailing whitespace, but body stops before
                        // it.
                        res = __GENERATED_PEG__RULE__s__(__GENERATED_PEG__loc_1, text);
                    }
                    else
                        res = -1;
                } while (false);
                __GENERATED_PEG__Memeoize_End__identifier__ = res;
                if (res >= 0)
                {
                    // The handler gets only body, so the name excludes the '@'; the Location,
                    // starting at at.StartPos, includes it and excludes the trailing whitespace.
                    result = identifier(body);
                    result.Location = new Nemerle.Peg.Location(_parsingSource, at.StartPos, body.EndPos);
                    __GENERATED_PEG__Memeoize_Res__identifier__ = result;
                }
                else if (__GENERATED_PEG__MaxRollback___identifier__ < pos)
                    __GENERATED_PEG__MaxRollback___identifier__ = pos;
            }
            return res;
        }

        // predefinedType: one of the type keywords, then S
        private int __GENERATED_PEG__RULE__predefinedType__(int pos, ref Expr result, string text)
        {
            Nemerle.Peg.NToken kw = new Nemerle.Peg.NToken();
            int res;
            if (__GENERATED_PEG__Memeoize_Pos__predefinedType__ == pos)
            {
                if (__GENERATED_PEG__Memeoize_End__predefinedType__ >= 0)
                    result = __GENERATED_PEG__Memeoize_Res__predefinedType__;
                res = __GENERATED_PEG__Memeoize_End__predefinedType__;
            }
            else
            {
                __GENERATED_PEG__Memeoize_Pos__predefinedType__ = pos;
                res = -1;
                // Keywords are tried in list order and the loop stops at the first success. When a
                // keyword matches but S fails, res stays -1 and the next keyword is tried, so a
                // longer name that begins with a keyword fails here and is left to typeName.
                for (int i = 0; i < PredefinedTypeKeywords.Length && res < 0; i++)
                {
                    string word = PredefinedTypeKeywords[i];
                    int s1_pos = pos;
                    int k = 0;
                    int loopEnd = s1_pos + word.Length;
                    if (loopEnd <= text.Length)
                    {
                        while (s1_pos < loopEnd && word[k] == text[s1_pos])
                        {
                            s1_pos++;
                            k++;
                        }
                        if (s1_pos == loopEnd)
                        {
                            res = __GENERATED_PEG__RULE__S__(s1_pos, text);
                            // kw ends before the whitespace S skipped, so the TypeExpr text is the
                            // bare keyword; kw is assigned only when res was set too.
                            kw = new Nemerle.Peg.NToken(pos, s1_pos);
                        }
                    }
                }
                __GENERATED_PEG__Memeoize_End__predefinedType__ = res;
                if (res >= 0)
                {
                    result = predefinedType(kw);
                    result.Location = new Nemerle.Peg.Location(_parsingSource, kw.StartPos, kw.EndPos);
                    __GENERATED_PEG__Memeoize_Res__predefinedType__ = result;
                }
                else if (__GENERATED_PEG__MaxRollback___predefinedType__ < pos)
                    __GENERATED_PEG__MaxRollback___predefinedType__ = pos;
            }
            return res;
        }

        // typeName: identifier ("." s identifier)*
        private int __GENERATED_PEG__RULE__typeName__(int pos, ref Expr result, string text)
        {
            CSharpParser.Identifier first = null;
            System.Collections.Generic.List<CSharpParser.Identifier> rest = null;
            int res;
            if (__GENERATED_PEG__Memeoize_Pos__typeName__ == pos)
            {
                if (__GENERATED_PEG__Memeoize_End__typeName__ >= 0)
                    result = __GENERATED_PEG__Memeoize_Res__typeName__;
                res = __GENERATED_PEG__Memeoize_End__typeName__;
            }
            else
            {
                __GENERATED_PEG__Memeoize_Pos__typeName__ = pos;
                do
                {
                    // identifier accepts type keywords as well, which is why anyType and its
                    // relatives try predefinedType before this rule.
                    int __GENERATED_PEG__loc_0 = __GENERATED_PEG__RULE__identifier__(pos, ref first, text);
                    if (__GENERATED_PEG__loc_0 >= 0)
                    {
                        rest = new System.Collections.Generic.List<CSharpParser.Identifier>();
                        // The '.' must come right at loc_0, which works because identifier already
                        // skipped the whitespace after the name; "A . B" parses the same as A.B.
                        while (__GENERATED_PEG__loc_0 < text.Length && text[__GENERATED_PEG__loc_0] == '.')
                        {
                            CSharpParser.Identifier next = null;
                            int __GENERATED_PEG__loc_1 = __GENERATED_PEG__RULE__s__(__GENERATED_PEG__loc_0 + 1, text);
                            __GENERATED_PEG__loc_1 = __GENERATED_PEG__RULE__identifier__(__GENERATED_PEG__loc_1, ref next, text);
                            // When no identifier follows the '.', the loop stops before that '.',
                            // leaving it unconsumed: for "A." the rule ends at the '.'.
                            if (__GENERATED_PEG__loc_1 < 0)
                                break;
                            rest.Add(next);
                            __GENERATED_PEG__loc_0 = __GENERATED_PEG__loc_1;
                        }
                        res = __GENERATED_PEG__loc_0;
                    }
                    else
                        res = -1;
                } while (false);
                __GENERATED_PEG__Memeoize_End__typeName__ = res;
                if (res >= 0)
                {
                    result = typeName(first, rest);
                    // rest is empty for a single name, so the span ends at the first identifier;
                    // in both cases it ends before the trailing whitespace.
                    CSharpParser.Identifier last = rest.Count > 0 ? rest[rest.Count - 1] : first;
                    result.Location = new Nemerle.Peg.Location(_parsingSource, first.StartPos, last.EndPos);
                    __GENERATED_PEG__Memeoize_Res__typeName__ = result;
                }
                else if (__GENERATED_PEG__MaxRollback___typeName__ < pos)
                    __GENERATED_PEG__MaxRollback___typeName__ = pos;
            }
            return res;
        }

        // anyType: predefinedType / typeName
        private int __GENERATED_PEG__RULE__anyType__(int pos, ref Expr result, string text)
        {
            CSharpParser.Expr t = null;
            int res;
            if (__GENERATED_PEG__Memeoize_Pos__anyType__ == pos)
            {
                if (__GENERATED_PEG__Memeoize_End__anyType__ >= 0)
                    result = __GENERATED_PEG__Memeoize_Res__anyType__;
                res = __GENERATED_PEG__Memeoize_End__anyType__;
            }
            else
            {
                __GENERATED_PEG__Memeoize_Pos__anyType__ = pos;
                // predefinedType comes first so that type keywords become keyword TypeExprs;
                // typeName runs only if it fails, and writes the same t.
                res = __GENERATED_PEG__RULE__predefinedType__(pos, ref t, text);
                res = res >= 0 ? res : __GENERATED_PEG__RULE__typeName__(pos, ref t, text);
                __GENERATED_PEG__Memeoize_End__anyType__ = res;
                if (res >= 0)
                {
                    result = anyType(t);
                    // The handler returns t itself, so this sets t's Location to the bounds it
                    // already had.
                    result.Location = new Nemerle.Peg.Location(_parsingSource, t.StartPos, t.EndPos);
                    __GENERATED_PEG__Memeoize_Res__anyType__ = result;
                }
                else if (__GENERATED_PEG__MaxRollback___anyType__ < pos)
                    __GENERATED_PEG__MaxRollback___anyType__ = pos;
            }
            return res;
        }

        // anyTypeWithSpecifier_1: (predefinedType / typeName) ("[" s ("," s)* "]" s)+
        private int __GENERATED_PEG__RULE__anyTypeWithSpecifier_1__(int pos, ref Expr result, string text)
        {
            CSharpParser.Expr tname = null;
            System.Collections.Generic.List<Nemerle.Peg.NToken> ranks = null;
            int res;
            if (__GENERATED_PEG__Memeoize_Pos__anyTypeWithSpecifier_1__ == pos)
            {
                if (__GENERATED_PEG__Memeoize_End__anyTypeWithSpecifier_1__ >= 0)
                    result = __GENERATED_PEG__Memeoize_Res__anyTypeWithSpecifier_1__;
                res = __GENERATED_PEG__Memeoize_End__anyTypeWithSpecifier_1__;
            }
            else
            {
                __GENERATED_PEG__Memeoize_Pos__anyTypeWithSpecifier_1__ = pos;
                do
                {
                    int __GENERATED_PEG__loc_0_kw;
                    __GENERATED_PEG__loc_0_kw = __GENERATED_PEG__RULE__predefinedType__(pos, ref tname, text);
                    __GENERATED_PEG__loc_0_kw = __GENERATED_PEG__loc_0_kw >= 0 ? __GENERATED_PEG__loc_0_kw : __GENERATED_PEG__RULE__typeName__(pos, ref tname, text);
                    if (__GENERATED_PEG__loc_0_kw >= 0)
                    {
                        ranks = new System.Collections.Generic.List<Nemerle.Peg.NToken>();
                        // Each pass reads one rank: '[', whitespace, any number of commas each
                        // followed by whitespace, then ']' and whitespace. A '[' not closed by ']'
                        // after only commas and whitespace ends the loop and leaves the position
                        // before that '['. For int[,][] two ranks are recorded.
                        while (__GENERATED_PEG__loc_0_kw < text.Length && text[__GENERATED_PEG__loc_0_kw] == '[')
                        {
                            int __GENERATED_PEG__loc_1 = __GENERATED_PEG__RULE__s__(__GENERATED_PEG__loc_0_kw + 1, text);
                            while (__GENERATED_PEG__loc_1 < text.Length && text[__GENERATED_PEG__loc_1] == ',')
                                __GENERATED_PEG__loc_1 = __GENERATED_PEG__RULE__s__(__GENERATED_PEG__loc_1 + 1, text);
                            if (__GENERATED_PEG__loc_1 >= text.Length || text[__GENERATED_PEG__loc_1] != ']')
                                break;
                            // A rank token runs from '[' through ']' inclusive, with any inner
                            // whitespace; the handler counts its commas.
                            ranks.Add(new Nemerle.Peg.NToken(__GENERATED_PEG__loc_0_kw, __GENERATED_PEG__loc_1 + 1));
                            __GENERATED_PEG__loc_0_kw = __GENERATED_PEG__RULE__s__(__GENERATED_PEG__loc_1 + 1, text);
                        }
                        // With no complete rank the rule fails, leaving a type without ranks to
                        // the nullable alternative or to castSuffix_3.
                        res = ranks.Count > 0 ? __GENERATED_PEG__loc_0_kw : -1;
                    }
                    else
                        res = -1;
                } while (false);
                __GENERATED_PEG__Memeoize_End__anyTypeWithSpecifier_1__ = res;
                if (res >= 0)
                {
                    result = anyTypeWithSpecifier_1(tname, ranks);
                    // The span ends after the last ']', before the whitespace that follows it.
                    result.Location = new Nemerle.Peg.Location(_parsingSource, tname.StartPos, ranks[ranks.Count - 1].EndPos);
                    __GENERATED_PEG__Memeoize_Res__anyTypeWithSpecifier_1__ = result;
                }
                else if (__GENERATED_PEG__MaxRollback___anyTypeWithSpecifier_1__ < pos)
                    __GENERATED_PEG__MaxRollback___anyTypeWithSpecifier_1__ = pos;
            }
            return res;
        }

        // castSuffix_1: predefinedType ")" s
        private int __GENERATED_PEG__RULE__castSuffix_1__(int pos, ref Expr result, string text)
        {
            CSharpParser.Expr atypeex = null;
            Nemerle.Peg.NToken p1 = new Nemerle.Peg.NToken();
            int res;
            if (__GENERATED_PEG__Memeoize_Pos__castSuffix_1__ == pos)
            {
                if (__GENERATED_PEG__Memeoize_End__castSuffix_1__ >= 0)
                    result = __GENERATED_PEG__Memeoize_Res__castSuffix_1__;
                res = __GENERATED_PEG__Memeoize_End__castSuffix_1__;
            }
            else
            {
                __GENERATED_PEG__Memeoize_Pos__castSuffix_1__ = pos;
                do
                {
                    int __GENERATED_PEG__loc_0_kw;
                    __GENERATED_PEG__loc_0_kw = __GENERATED_PEG__RULE__predefinedType__(pos, ref atypeex, text);
                    // predefinedType ends after the whitespace S skipped, so the ')' must be the
                    // next character; anything else between the keyword and ')' makes this suffix
                    // fail.
                    if (__GENERATED_PEG__loc_0_kw >= 0 && __GENERATED_PEG__loc_0_kw < text.Length && text[__GENERATED_PEG__loc_0_kw] == ')')
                    {
                        p1 = new Nemerle.Peg.NToken(__GENERATED_PEG__loc_0_kw, __GENERATED_PEG__loc_0_kw + 1);
                        // On success the rule ends after the whitespace following the ')'.
                        res = __GENERATED_PEG__RULE__s__(__GENERATED_PEG__loc_0_kw + 1, text);
                    }
                    else
                        res = -1;
                } while (false);
                __GENERATED_PEG__Memeoize_End__castSuffix_1__ = res;
                if (res >= 0)
                {
                    // The handler returns the keyword's TypeExpr itself, so the next line moves
                    // that node's end to after the ')'.
                    result = castSuffix_1(atypeex, p1);
                    result.Location = new Nemerle.Peg.Location(_parsingSource, atypeex.StartPos, p1.EndPos);
                    __GENERATED_PEG__Memeoize_Res__castSuffix_1__ = result;
                }
                else if (__GENERATED_PEG__MaxRollback___castSuffix_1__ < pos)
                    __GENERATED_PEG__MaxRollback___castSuffix_1__ = pos;
            }
            return res;
        }

        // primaryExpression: literal / identifier / "(" s expression ")" s
        private int __GENERATED_PEG__RULE__primaryExpression__(int pos, ref Expr result, string text)
        {
            Nemerle.Peg.NToken lit = new Nemerle.Peg.NToken();
            Nemerle.Peg.NToken span = new Nemerle.Peg.NToken();
            CSharpParser.Identifier id = null;
            CSharpParser.Expr ex = null;
            int res;
            if (__GENERATED_PEG__Memeoize_Pos__primaryExpression__ == pos)
            {
                if (__GENERATED_PEG__Memeoize_End__primaryExpression__ >= 0)
                    result = __GENERATED_PEG__Memeoize_Res__primaryExpression__;
                res = __GENERATED_PEG__Memeoize_End__primaryExpression__;
            }
            else
            {
                __GENERATED_PEG__Memeoize_Pos__primaryExpression__ = pos;
                do
                {
                    // Literal is tried first, so the three keyword literals become LiteralExpr
                    // nodes even though identifier would also accept them.
                    int __GENERATED_PEG__loc_0 = __GENERATED_PEG__RULE__literal__(pos, text);
                    if (__GENERATED_PEG__loc_0 >= 0)
                    {
                        // lit runs through the literal's trailing whitespace. GetText trims it
                        // from the node text, but span and so the Location keep it: for "42  + x"
                        // the LiteralExpr text is 42 while the span covers "42  ".
                        lit = new Nemerle.Peg.NToken(pos, __GENERATED_PEG__loc_0);
                        span = lit;
                        res = __GENERATED_PEG__loc_0;
                        break;
                    }
                    __GENERATED_PEG__loc_0 = __GENERATED_PEG__RULE__identifier__(pos, ref id, text);
                    if (__GENERATED_PEG__loc_0 >= 0)
                    {
                        // For an identifier the span copies its Location, which includes a leading
                        // '@' and excludes trailing whitespace.
                        span = new Nemerle.Peg.NToken(id.StartPos, id.EndPos);
                        res = __GENERATED_PEG__loc_0;
                        break;
                    }
                    res = -1;
                    // Reached only when neither a literal nor an identifier matched; the inner
                    // expression may itself be a query or any binary chain.
                    if (pos < text.Length && text[pos] == '(')
                    {
                        int __GENERATED_PEG__loc_1 = __GENERATED_PEG__RULE__s__(pos + 1, text);
                        __GENERATED_PEG__loc_1 = __GENERATED_PEG__RULE__expression__(__GENERATED_PEG__loc_1, ref ex, text);
                        // The ')' must come right at the inner expression's end, which already
                        // follows that expression's own whitespace.
                        if (__GENERATED_PEG__loc_1 >= 0 && __GENERATED_PEG__loc_1 < text.Length && text[__GENERATED_PEG__loc_1] == ')')
                        {
                            // The span covers both parentheses. Because the handler returns ex
                            // itself, the inner node's Location is widened to include them.
                            span = new Nemerle.Peg.NToken(pos, __GENERATED_PEG__loc_1 + 1);
                            res = __GENERATED_PEG__RULE__s__(__GENERATED_PEG__loc_1 + 1, text);
                        }
                    }
                } while (false);
                __GENERATED_PEG__Memeoize_End__primaryExpression__ = res;
                if (res >= 0)
                {
                    // Exactly one of the three paths succeeded; the handler tells them apart by
                    // which of ex and id is non-null.
                    result = primaryExpression(lit, id, ex);
                    result.Location = new Nemerle.Peg.Location(_parsingSource, span.StartPos, span.EndPos);
                    __GENERATED_PEG__Memeoize_Res__primaryExpression__ = result;
                }
                else if (__GENERATED_PEG__MaxRollback___primaryExpression__ < pos)
                    __GENERATED_PEG__MaxRollback___primaryExpression__ = pos;
            }
            return res;
        }

        // unaryExpression: (castOperator / prefixOperator)* primaryExpression
        private int __GENERATED_PEG__RULE__unaryExpression__(int pos, ref Expr result, string text)
        {
            System.Collections.Generic.List<Nemerle.Peg.Located> ops = null;
            Nemerle.Peg.NToken pre = new Nemerle.Peg.NToken();
            CSharpParser.Expr operand = null;
            int res;
            if (__GENERATED_PEG__Memeoize_Pos__unaryExpression__ == pos)
            {
                if (__GENERATED_PEG__Memeoize_End__unaryExpression__ >= 0)
                    result = __GENERATED_PEG__Memeoize_Res__unaryExpression__;
                res = __GENERATED_PEG__Memeoize_End__unaryExpression__;
            }
            else
            {
                __GENERATED_PEG__Memeoize_Pos__unaryExpression__ = pos;
                do
                {
                    int __GENERATED_PEG__loc_0 = pos;
                    // Operators are collected left to right until neither a cast nor a prefix
                    // operator matches at the current position.
                    ops = new System.Collections.Generic.List<Nemerle.Peg.Located>();
                    while (true)
                    {
                        Nemerle.Peg.Located op = null;
                        // The cast is tried first so that a '(' can open a cast; when castOperator
                        // fails, the '(' is left for primaryExpression's parenthesized form.
                        int __GENERATED_PEG__loc_1 = __GENERATED_PEG__RULE__castOperator__(__GENERATED_PEG__loc_0, ref op, text);
                        if (__GENERATED_PEG__loc_1 < 0)
                        {
                            // A prefix operator is kept as a plain Located over its text.
                            __GENERATED_PEG__loc_1 = __GENERATED_PEG__RULE__prefixOperator__(__GENERATED_PEG__loc_0, text);
                            if (__GENERATED_PEG__loc_1 < 0)
                                break;
                            // The Location covers the operator and the whitespace after it; the
                            // handler's GetText trims that whitespace from the operator text.
                            op = new Nemerle.Peg.Located();
                            op.Location = new Nemerle.Peg.Location(_parsingSource, __GENERATED_PEG__loc_0, __GENERATED_PEG__loc_1);
                        }
                        ops.Add(op);
                        __GENERATED_PEG__loc_0 = __GENERATED_PEG__loc_1;
                    }
                    pre = new Nemerle.Peg.NToken(pos, __GENERATED_PEG__loc_0);
                    // If primaryExpression fails after the operators, the whole rule fails; there
                    // is no retry with fewer operators.
                    res = __GENERATED_PEG__RULE__primaryExpression__(__GENERATED_PEG__loc_0, ref operand, text);
                } while (false);
                __GENERATED_PEG__Memeoize_End__unaryExpression__ = res;
                if (res >= 0)
                {
                    result = unaryExpression(ops, operand);
                    // With no operators the handler returns operand itself, and since pre.StartPos
                    // then equals operand's start, this leaves its Location unchanged.
                    result.Location = new Nemerle.Peg.Location(_parsingSource, pre.StartPos, operand.EndPos);
                    __GENERATED_PEG__Memeoize_Res__unaryExpression__ = result;
                }
                else if (__GENERATED_PEG__MaxRollback___unaryExpression__ < pos)
                    __GENERATED_PEG__MaxRollback___unaryExpression__ = pos;
            }
            return res;
        }

        // binaryExpression: unaryExpression (operator s unaryExpression)*
        private int __GENERATED_PEG__RULE__binaryExpression__(int pos, ref Expr result, string text)
        {
            CSharpParser.Expr first = null;
            System.Collections.Generic.List<Nemerle.Builtins.Tuple<Nemerle.Peg.NToken, CSharpParser.Expr>> rest = null;
            int res;
            if (__GENERATED_PEG__Memeoize_Pos__binaryExpression__ == pos)
            {
                if (__GENERATED_PEG__Memeoize_End__binaryExpression__ >= 0)
                    result = __GENERATED_PEG__Memeoize_Res__binaryExpression__;
                res = __GENERATED_PEG__Memeoize_End__binaryExpression__;
            }
            else
            {
                __GENERATED_PEG__Memeoize_Pos__binaryExpression__ = pos;
                do
                {
                    // The first operand decides whether the rule matches at all; the loop below
                    // can only extend it.
                    int __GENERATED_PEG__loc_0 = __GENERATED_PEG__RULE__unaryExpression__(pos, ref first, text);
                    if (__GENERATED_PEG__loc_0 >= 0)
                    {
                        rest = new System.Collections.Generic.List<Nemerle.Builtins.Tuple<Nemerle.Peg.NToken, CSharpParser.Expr>>();
                        while (true)
                        {
                            int opEnd = -1;
                            // Operators are matched at loc_0 with no whitespace skip, because
                            // unaryExpression already consumed it. The first listed operator that
                            // matches wins, so list order decides between forms such as "<<", "<="
                            // and "<".
                            for (int i = 0; i < BinaryOperators.Length && opEnd < 0; i++)
                            {
                                string op = BinaryOperators[i];
                                // A match needs all op.Length characters of the operator to appear
                                // at loc_0.
                                if (string.CompareOrdinal(text, __GENERATED_PEG__loc_0, op, 0, op.Length) == 0)
                                    opEnd = __GENERATED_PEG__loc_0 + op.Length;
                            }
                            if (opEnd < 0)
                                break;
                            CSharpParser.Expr next = null;
                            int __GENERATED_PEG__loc_1 = __GENERATED_PEG__RULE__s__(opEnd, text);
                            __GENERATED_PEG__loc_1 = __GENERATED_PEG__RULE__unaryExpression__(__GENERATED_PEG__loc_1, ref next, text);
                            // If no operand follows the operator, the loop ends before the
                            // operator and leaves it unconsumed. For "a +" the rule ends after "a
                            // " and start then fails, since text remains.
                            if (__GENERATED_PEG__loc_1 < 0)
                                break;
                            // Each pair keeps the exact operator text as an NToken with its right
                            // operand; precedence is applied in the handler, not here.
                            rest.Add(new Nemerle.Builtins.Tuple<Nemerle.Peg.NToken, CSharpParser.Expr>(new Nemerle.Peg.NToken(__GENERATED_PEG__loc_0, opEnd), next));
                            __GENERATED_PEG__loc_0 = __GENERATED_PEG__loc_1;
                        }
                        res = __GENERATED_PEG__loc_0;
                    }
                    else
                        res = -1;
                } while (false);
                __GENERATED_PEG__Memeoize_End__binaryExpression__ = res;
                if (res >= 0)
                {
                    result = binaryExpression(first, rest);
                    // With no operators the span is first's own span; otherwise it ends at the
                    // last right operand.
                    CSharpParser.Expr last = rest.Count > 0 ? rest[rest.Count - 1].Item2 : first;
                    result.Location = new Nemerle.Peg.Location(_parsingSource, first.StartPos, last.EndPos);
                    __GENERATED_PEG__Memeoize_Res__binaryExpression__ = result;
                }
                else if (__GENERATED_PEG__MaxRollback___binaryExpression__ < pos)
                    __GENERATED_PEG__MaxRollback___binaryExpression__ = pos;
            }
            return res;
        }

        // queryExpression: "from" S (fromClause_1 / fromClause_2) "select" S expression
        private int __GENERATED_PEG__RULE__queryExpression__(int pos, ref Expr result, string text)
        {
            Nemerle.Peg.NToken p1 = new Nemerle.Peg.NToken();
            CSharpParser.QueryExpr from = null;
            CSharpParser.Expr ex = null;
            int res;
            if (__GENERATED_PEG__Memeoize_Pos__queryExpression__ == pos)
            {
                if (__GENERATED_PEG__Memeoize_End__queryExpression__ >= 0)
                    result = __GENERATED_PEG__Memeoize_Res__queryExpression__;
                res = __GENERATED_PEG__Memeoize_End__queryExpression__;
            }
            else
            {
                __GENERATED_PEG__Memeoize_Pos__queryExpression__ = pos;
                do
                {
                    // res is set to -1 first, so each break below leaves the rule failed.
                    res = -1;
                    int s1_pos = pos;
                    int k = 0;
                    // Compares a fixed four-character keyword at pos; too short a text or any
                    // mismatching character breaks out.
                    int loopEnd = s1_pos + 4;
                    if (loopEnd > text.Length)
                        break;
                    while (s1_pos < loopEnd && "\x66\x72\x6f\x6d"[k] == text[s1_pos])
                    {
                        s1_pos++;
                        k++;
                    }
                    if (s1_pos != loopEnd)
                        break;
                    p1 = new Nemerle.Peg.NToken(pos, s1_pos);
                    // S fails for a name that merely begins with the keyword, and expression then
                    // falls back to binaryExpression for that text.
                    int __GENERATED_PEG__loc_0 = __GENERATED_PEG__RULE__S__(s1_pos, text);
                    if (__GENERATED_PEG__loc_0 < 0)
                        break;
                    int __GENERATED_PEG__loc_1 = __GENERATED_PEG__RULE__fromClause_1__(__GENERATED_PEG__loc_0, ref from, text);
                    // The untyped clause is tried first and the typed one second, both at the same
                    // position and writing the same from.
                    __GENERATED_PEG__loc_1 = __GENERATED_PEG__loc_1 >= 0 ? __GENERATED_PEG__loc_1 : __GENERATED_PEG__RULE__fromClause_2__(__GENERATED_PEG__loc_0, ref from, text);
                    if (__GENERATED_PEG__loc_1 < 0)
                        break;
                    // The closing six-character keyword must start exactly where the from clause
                    // ended; that clause's expression ends there because the keyword is not a
                    // binary operator.
                    int s2_pos = __GENERATED_PEG__loc_1;
                    int k1 = 0;
                    int loopEnd1 = s2_pos + 6;
                    if (loopEnd1 > text.Length)
                        break;
                    while (s2_pos < loopEnd1 && "\x73\x65\x6c\x65\x63\x74"[k1] == text[s2_pos])
                    {
                        s2_pos++;
                        k1++;
                    }
                    if (s2_pos != loopEnd1)
                        break;
                    int __GENERATED_PEG__loc_2 = __GENERATED_PEG__RULE__S__(s2_pos, text);
                    // The keyword must be followed by S, and the selected expression runs to
                    // wherever expression stops.
                    res = __GENERATED_PEG__loc_2 < 0 ? -1 : __GENERATED_PEG__RULE__expression__(__GENERATED_PEG__loc_2, ref ex, text);
                } while (false);
                __GENERATED_PEG__Memeoize_End__queryExpression__ = res;
                if (res >= 0)
                {
                    result = queryExpression(p1, from, ex);
                    // The span runs from the leading keyword to the end of the selected
                    // expression.
                    result.Location = new Nemerle.Peg.Location(_parsingSource, p1.StartPos, ex.EndPos);
                    __GENERATED_PEG__Memeoize_Res__queryExpression__ = result;
                }
                else if (__GENERATED_PEG__MaxRollback___queryExpression__ < pos)
                    __GENERATED_PEG__MaxRollback___queryExpression__ = pos;
            }
            return res;
        }

        // expression: queryExpression / binaryExpression
        private int __GENERATED_PEG__RULE__expression__(int pos, ref Expr result, string text)
        {
            CSharpParser.Expr ex = null;
            int res;
            if (__GENERATED_PEG__Memeoize_Pos__expression__ == pos)
            {
                if (__GENERATED_PEG__Memeoize_End__expression__ >= 0)
                    result = __GENERATED_PEG__Memeoize_Res__expression__;
                res = __GENERATED_PEG__Memeoize_End__expression__;
            }
            else
            {
                __GENERATED_PEG__Memeoize_Pos__expression__ = pos;
                // The query form is tried first. Otherwise binaryExpression would read the leading
                // keyword as a plain identifier and stop after it, and start would fail on the
                // leftover text.
                res = __GENERATED_PEG__RULE__queryExpression__(pos, ref ex, text);
                res = res >= 0 ? res : __GENERATED_PEG__RULE__binaryExpression__(pos, ref ex, text);
                __GENERATED_PEG__Memeoize_End__expression__ = res;
                if (res >= 0)
                {
                    result = expression(ex);
                    // The handler returns ex itself, so this sets its Location to the bounds it
                    // already had.
                    result.Location = new Nemerle.Peg.Location(_parsingSource, ex.StartPos, ex.EndPos);
                    __GENERATED_PEG__Memeoize_Res__expression__ = result;
                }
                else if (__GENERATED_PEG__MaxRollback___expression__ < pos)
                    __GENERATED_PEG__MaxRollback___expression__ = pos;
            }
            return res;
        }

        // start: s expression !any
        private int __GENERATED_PEG__RULE__start__(int pos, ref Expr result, string text)
        {
            CSharpParser.Expr ex = null;
            int res;
            if (__GENERATED_PEG__Memeoize_Pos__start__ == pos)
            {
                if (__GENERATED_PEG__Memeoize_End__start__ >= 0)
                    result = __GENERATED_PEG__Memeoize_Res__start__;
                res = __GENERATED_PEG__Memeoize_End__start__;
            }
            else
            {
                __GENERATED_PEG__Memeoize_Pos__start__ = pos;
                // Leading whitespace is skipped here; trailing whitespace is consumed by the rules
                // themselves.
                res = __GENERATED_PEG__RULE__s__(pos, text);
                res = __GENERATED_PEG__RULE__expression__(res, ref ex, text);
                // The match counts only if it ends exactly at text.Length; a failed expression
                // gives -1, which never equals a length.
                res = res == text.Length ? res : -1;
                __GENERATED_PEG__Memeoize_End__start__ = res;
                if (res >= 0)
                {
                    result = start(ex);
                    result.Location = new Nemerle.Peg.Location(_parsingSource, ex.StartPos, ex.EndPos);
                    __GENERATED_PEG__Memeoize_Res__start__ = result;
                }
                else if (__GENERATED_PEG__MaxRollback___start__ < pos)
                    __GENERATED_PEG__MaxRollback___start__ = pos;
            }
            return res;
        }

        // Handlers.

        private string GetText(int startPos, int endPos)
        {
            // The trailing whitespace that the rules skip is not part of the token text.
            return _parsingSource.Text.Substring(startPos, endPos - startPos).TrimEnd();
        }

        private Identifier identifier(Nemerle.Peg.NToken body)
        {
            // body excludes the '@' and the trailing whitespace, so the name is the bare
            // identifier text.
            return new Identifier(GetText(body.StartPos, body.EndPos));
        }

        private Expr predefinedType(Nemerle.Peg.NToken kw)
        {
            // kw already excludes trailing whitespace, so the type name is the bare keyword.
            return new TypeExpr(GetText(kw.StartPos, kw.EndPos));
        }

        private Expr typeName(Identifier first, System.Collections.Generic.List<Identifier> rest)
        {
            // Joins the bare names with '.', so "A . B" and "A.B" both give the name A.B.
            string name = first.Name;
            foreach (Identifier id in rest)
                name += "." + id.Name;
            return new TypeExpr(name);
        }

        private Expr anyType(Expr t)
        {
            // Returns the inner type itself; the rule then sets that same node's Location.
            return t;
        }

        private Expr anyTypeWithSpecifier(Expr at1)
        {
            // Returns the array or nullable type node itself; the rule then sets that same node's
            // Location.
            return at1;
        }

        private Expr anyTypeWithSpecifier_1(Expr tname, System.Collections.Generic.List<Nemerle.Peg.NToken> ranks)
        {
            // Each rank's dimension count is its comma count plus one, through Split: "[]" gives 1
            // and "[ , ]" gives 2, so int[,][] gets dims 2 then 1, in source order.
            var dims = new System.Collections.Generic.List<int>();
            foreach (Nemerle.Peg.NToken rank in ranks)
                dims.Add(GetText(rank.StartPos, rank.EndPos).Split(',').Length);
            return new ArrayTypeExpr(tname, dims);
        }

        private Expr anyTypeWithSpecifier_2(Expr tname, Nemerle.Peg.NToken spec)
        {
            // Wraps the type in a NullableTypeExpr; the specifier's span affects only the Location
            // the rule sets.
            return new NullableTypeExpr(tname);
        }

        private Expr castSuffix_1(Expr atypeex, Nemerle.Peg.NToken p1)
        {
            // Returns the type node itself, which then serves as the CastOperator's type.
            return atypeex;
        }

        private Expr castSuffix_2(Expr atypeex, Nemerle.Peg.NToken p1)
        {
            // Returns the type node itself, as castSuffix_1 does.
            return atypeex;
        }

        private Expr castSuffix_3(Expr atypeex, Nemerle.Peg.NToken p1)
        {
            // Returns the type node itself, as castSuffix_1 does.
            return atypeex;
        }

        private Nemerle.Peg.Located castOperator(Nemerle.Peg.NToken p1, Expr ex)
        {
            // Wraps the parsed type. unaryExpression finds casts by testing for CastOperator and
            // reads their Type to build CastExpr nodes.
            return new CastOperator(ex);
        }

        private QueryExpr fromClause_1(Identifier id, Nemerle.Peg.NToken p1, Expr ex)
        {
            // This clause has no explicit type, so the first argument is null; fromClause_2 passes
            // its type in the same place.
            return new QueryExpr(null, id, ex);
        }

        private QueryExpr fromClause_2(Expr atyp, Identifier id, Nemerle.Peg.NToken p1, Expr ex)
        {
            // Passes the explicit type along with the range variable and the source expression.
            return new QueryExpr(atyp, id, ex);
        }

        private Expr primaryExpression(Nemerle.Peg.NToken lit, Identifier id, Expr ex)
        {
            // The rule assigns at most one of ex and id, so the order of these tests only
            // separates the parenthesized, name and literal cases.
            if (ex != null)
                return ex;
            // Only the name is kept for an identifier; any '@' is already absent from it.
            if (id != null)
                return new NameExpr(id.Name);
            // The literal text comes from GetText, which trims the trailing whitespace that lit
            // includes.
            return new LiteralExpr(GetText(lit.StartPos, lit.EndPos));
        }

        private Expr unaryExpression(System.Collections.Generic.List<Nemerle.Peg.Located> ops, Expr operand)
        {
            // The operator nearest the operand applies first.
            Expr ex = operand;
            // Walking ops from the last, each step wraps the tree built so far. For -(int)x the
            // cast wraps x first and the '-' wraps the cast, giving UnaryExpr("-", CastExpr(int,
            // x)).
            for (int i = ops.Count - 1; i >= 0; i--)
            {
                // The as test separates casts from the plain Located entries that the rule built
                // for prefix operators.
                CastOperator cast = ops[i] as CastOperator;
                if (cast != null)
                    ex = new CastExpr(cast.Type, ex);
                else
                    ex = new UnaryExpr(GetText(ops[i].StartPos, ops[i].EndPos), ex);
                // Each node's Location runs from its own operator's start to the operand's end.
                ex.Location = new Nemerle.Peg.Location(_parsingSource, ops[i].StartPos, operand.EndPos);
            }
            // With an empty ops list the operand itself comes back unchanged.
            return ex;
        }

        private Expr binaryExpression(Expr first, System.Collections.Generic.List<Nemerle.Builtins.Tuple<Nemerle.Peg.NToken, Expr>> rest)
        {
            // Operator precedence parsing: an operator on the stack that binds at least as tight
            // as the next one is applied first, which makes every level left-associative.
            var operands = new System.Collections.Generic.List<Expr> { first };
            // operands always holds one more entry than operators, so each reduction below finds
            // two operands.
            var operators = new System.Collections.Generic.List<string>();
            // The extra pass with i equal to rest.Count has no operator and precedence 0, below
            // every table entry, so it reduces whatever is left on the stacks.
            for (int i = 0; i <= rest.Count; i++)
            {
                string op = i < rest.Count ? GetText(rest[i].Item1.StartPos, rest[i].Item1.EndPos) : null;
                // Array.IndexOf finds the operator's index in BinaryOperators, and the same index
                // selects its precedence.
                int prec = op == null ? 0 : BinaryPrecedence[System.Array.IndexOf(BinaryOperators, op)];
                // For a - b * c: '-' (9) is pushed; '*' (10) does not reduce it and is pushed too;
                // the final pass reduces b * c and then a - (b * c). For a - b - c, the second '-'
                // reduces a - b first, giving (a - b) - c.
                while (operators.Count > 0 && BinaryPrecedence[System.Array.IndexOf(BinaryOperators, operators[operators.Count - 1])] >= prec)
                {
                    // The top two operands are the left and right operands of the top operator.
                    Expr right = operands[operands.Count - 1];
                    Expr left = operands[operands.Count - 2];
                    Expr node = new BinaryExpr(operators[operators.Count - 1], left, right);
                    node.Location = new Nemerle.Peg.Location(_parsingSource, left.StartPos, right.EndPos);
                    // The two operands and their operator are replaced by the new node, whose span
                    // runs from left's start to right's end.
                    operands.RemoveRange(operands.Count - 2, 2);
                    operators.RemoveAt(operators.Count - 1);
                    operands.Add(node);
                }
                if (op != null)
                {
                    operators.Add(op);
                    // The operand that follows op in the source is pushed right after op itself.
                    operands.Add(rest[i].Item2);
                }
            }
            // After the final pass exactly one operand remains, the root; with no operators it is
            // first itself.
            return operands[0];
        }

        private Expr queryExpression(Nemerle.Peg.NToken p1, QueryExpr from, Expr ex)
        {
            // Combines the from clause and the selected expression into one node.
            return new SelectExpr(from, ex);
        }

        private Expr expression(Expr ex)
        {
            // Returns the query or binary node itself; the rule then sets that same node's
            // Location.
            return ex;
        }

        private Expr start(Expr ex)
        {
            // Returns the expression node itself, which Parse hands to its caller.
            return ex;
        }
    }
}
