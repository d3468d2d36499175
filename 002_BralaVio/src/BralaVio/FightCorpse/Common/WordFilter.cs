using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using BrateLix.LocalData;

namespace BralaVio.FightCorpse.Common
{
    /// <summary>
    /// Masks the banned words of filterword.txt (a list of words) in a text. The words are grouped
    /// by their first character, so each character of the text is only tried against the words
    /// that start with it, and the longest of them that matches there is masked. Letters compare
    /// without case: with "bad" banned, Filter('*') turns "a BAD day" into "a *** day".
    /// </summary>
    public class WordFilter
    {
        private static readonly WordFilter _instance = new WordFilter();
        public static WordFilter Instance
        {
            get { return _instance; }
        }

        private Dictionary<char, WordGroup> _wordDic = new Dictionary<char, WordGroup>();

        private string _sourceText = string.Empty;

        public string SourceText
        {
            set { _sourceText = value; }
        }

        public void InitData()
        {
            List<string> words;
            using (Stream stream = LocalDataManager.Instance.LoadProtoBufFile("filterword.txt"))
            {
                words = Serializer.Deserialize<List<string>>(stream);
                stream.Close();
                stream.Dispose();
            }

            _wordDic = new Dictionary<char, WordGroup>();
            foreach (string word in words)
            {
                string lowerWord = word.ToLower();
                if (!_wordDic.ContainsKey(lowerWord[0]))
                {
                    _wordDic.Add(lowerWord[0], new WordGroup());
                }
                _wordDic[lowerWord[0]].Add(lowerWord);
            }
        }

        /// <summary>
        /// The text set by SourceText with every banned word replaced by mask, one mask per
        /// character. There is nothing to filter in an empty text, which throws.
        /// </summary>
        public string Filter(char mask)
        {
            if (_sourceText.Length == 0)
            {
                throw new ArgumentException("SourceText is empty");
            }
            string lowerText = _sourceText.ToLower();
            char[] result = _sourceText.ToCharArray();
            WordGroup group;
            for (int i = 0; i < lowerText.Length; i++)
            {
                if (!_wordDic.TryGetValue(lowerText[i], out group))
                {
                    continue;
                }
                int length = 0;
                for (int j = 0; j < group.Count(); j++)
                {
                    string word = group.GetWord(j);
                    if (word.Length > length && string.CompareOrdinal(lowerText, i, word, 0, word.Length) == 0)
                    {
                        length = word.Length;
                    }
                }
                for (int k = 0; k < length; k++)
                {
                    result[i + k] = mask;
                }
            }
            return new string(result);
        }
    }
}
