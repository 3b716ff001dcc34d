/*
 * Reads one map's grid layout from an XML element: the start corner, the column and row counts,
 * and one GridCellData per child cell. Each cell holds its coordinates, object id, index and kind.
 * After reading, the cells are sorted by their index attribute, so list order follows index rather
 * than document order. ParseXml does not set m_mapID.
 */
using System.Xml;
using System.Collections.Generic;

public class GridCellData
{
    public int m_cellX;
    public int m_cellZ;
    public int m_cellObj;
    public int m_cellIndex;
    public GridCellType m_cellType;

    public enum GridCellType
    {
        Normal = 0,
        UnDestroy = 1,
        CanDestroy = 2
    }
}
public class MapGridData
{
    public uint m_mapID;
    public int m_startX;
    public int m_startZ;
    public int m_cols;
    public int m_rows;

    public List<GridCellData> m_gridCellList;

    public MapGridData()
    {
        m_gridCellList = new List<GridCellData>();
    }

    public void ParseXml(XmlElement element)
    {
        m_startX = int.Parse(element.GetAttribute("startX"));
        m_startZ = int.Parse(element.GetAttribute("startZ"));
        m_cols = int.Parse(element.GetAttribute("cols"));
        m_rows = int.Parse(element.GetAttribute("rows"));

        XmlNodeList cellList = element.ChildNodes;
        GridCellData cell;
        XmlElement cellElement;

        foreach (XmlNode node in cellList)
        {
            // Comments between cell elements are allowed and ignored.
            if (node is XmlComment)
            {
                continue;
            }

            cellElement = node as XmlElement;
            cell = new GridCellData();
            cell.m_cellX = int.Parse(cellElement.GetAttribute("x"));
            cell.m_cellZ = int.Parse(cellElement.GetAttribute("z"));
            cell.m_cellType = CreateCellTypeByID(int.Parse(cellElement.GetAttribute("celltype")));
            string cellobj = cellElement.GetAttribute("cellObj");
            // cellObj is optional; when it is empty or absent, m_cellObj keeps its default of 0.
            if (!string.IsNullOrEmpty(cellobj))
            {
                cell.m_cellObj = int.Parse(cellobj);
            }
            cell.m_cellIndex = int.Parse(cellElement.GetAttribute("index"));
            m_gridCellList.Add(cell);
        }

        // Cells with indices 5, 2 and 9 end up in the order 2, 5, 9. List.Sort is not stable, so
        // cells with equal indices may come out in any order.
        m_gridCellList.Sort(SortCellIndex);
    }

    int SortCellIndex(GridCellData a, GridCellData b)
    {
        return a.m_cellIndex.CompareTo(b.m_cellIndex);
    }

    /// <summary>
    /// Maps 0 to Normal and 1 to UnDestroy; every other number, including negatives, becomes
    /// CanDestroy.
    /// </summary>
    GridCellData.GridCellType CreateCellTypeByID(int type)
    {
        if (type == 0)
        {
            return GridCellData.GridCellType.Normal;
        }
        if (type == 1)
        {
            return GridCellData.GridCellType.UnDestroy;
        }
        return GridCellData.GridCellType.CanDestroy;
    }
}
