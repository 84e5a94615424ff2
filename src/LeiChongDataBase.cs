/*
 * A plain data record with identifiers, a target and a sale-ID dictionary.
 */
using System.Collections.Generic;

public class LeiChongDataBase
{
    public string UniqueId;

    public int UILeiChongTarget;

    public string LeiChongTarget;

    public Dictionary<string, int> SaleIDs;
}
