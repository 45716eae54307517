/*
 * Builds a character trie of filter words on first use and keeps it in a static field for the rest
 * of the run; FilterWords then scans the input left to right, masking the longest word that starts
 * at each position and jumping past it. Matching is exact and case-sensitive, char by char.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Update
{
    /// <summary>
    /// 敏感词过滤（DFA）：词表来自Resources下的FilterWords文本，每行一个词；没有词表时不过滤
    /// </summary>
    public class DFA
    {
        private class State
        {
            public Dictionary<char, State> next = new Dictionary<char, State>();
            public bool isEnd;
        }

        private static State root;

        private static State Root
        {
            get
            {
                if (root == null)
                {
                    root = new State();
                    TextAsset words = Resources.Load<TextAsset>("FilterWords");
                    if (words != null)
                    {
                        // Lines are split on CR or LF with empties dropped, and each word is
                        // trimmed before insertion.
                        foreach (string word in words.text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            State state = root;
                            foreach (char c in word.Trim())
                            {
                                State child;
                                if (!state.next.TryGetValue(c, out child))
                                {
                                    child = new State();
                                    state.next[c] = child;
                                }
                                state = child;
                            }
                            // A line of only spaces leaves state at root; the guard keeps root
                            // from ending a match of length zero.
                            state.isEnd = state != root;
                        }
                    }
                }
                return root;
            }
        }

        /// <summary>
        /// 把输入中的敏感词替换为*，isFilter表示是否有替换
        /// </summary>
        public static string FilterWords(string input, out bool isFilter)
        {
            isFilter = false;
            char[] chars = input.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // 从i开始走状态机，记下最长的匹配
                State state = Root;
                int matchEnd = -1;
                // The walk reads input, not chars, so earlier masking does not affect it; a failed
                // lookup ends the loop before the null state is used.
                for (int j = i; j < chars.Length && state.next.TryGetValue(input[j], out state); j++)
                {
                    if (state.isEnd)
                    {
                        matchEnd = j;
                    }
                }
                if (matchEnd >= 0)
                {
                    for (int j = i; j <= matchEnd; j++)
                    {
                        chars[j] = '*';
                    }
                    isFilter = true;
                    // With the words ab and abc, input xabcd matches from 1 to 3 and becomes
                    // x***d; the loop's i++ then resumes after the match.
                    i = matchEnd;
                }
            }
            return new string(chars);
        }
    }
}
