/*
 * Thin wrapper over a list of strings kept in insertion order; GetWord indexes it directly, so an
 * index outside 0 to Count()-1 throws.
 */
using System.Collections.Generic;

namespace BralaVio.FightCorpse.Common
{
class WordGroup
{
    List<string> groupList;

    public WordGroup()
    {
        groupList = new List<string>();
    }
    public void Add(string word)
    {
        groupList.Add(word);
    }
    public int Count()
    {
        return groupList.Count;
    }
    public string GetWord(int index)
    {
        return groupList[index];
    }
}
}
