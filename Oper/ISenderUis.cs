/*
 * Declares access to a UIS string and to a list of items, each with a type number.
 */
using System.Collections.Generic;

namespace beltatra.Oper
{
  public interface ISenderUis
  {
    List<IContainerTypeList> GetList();
    string GetUis();
    void SetUis(string val);
    void AddToList(IContainerTypeList list);
    void ClearList();
  }

  public interface IContainerTypeList
  {
    string GetTypeNo();
    void SetTypeNo(string val);
  }
}
