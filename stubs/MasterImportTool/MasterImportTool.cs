// Stand-in for the point-of-sale program's MasterImportTool.exe, written for OBDANEX (which runs it after it fills AP_ITEM).
// Given "RPOS7!#!TEMP55!#!MED_ITEM_HDR!#!MDMT!#!" it moves the rows of AP_ITEM into MED_ITEM_HDR of database RPOS7:
// a new vendor code gets a new item code with the tax codes of its SalesTax/PurchaseTax rates, a known one is updated;
// the category names become med_category_dtl codes. Then it marks the newest AP_IMPORT_STATUS row SUCCESS.
// On a failure it writes ErrLog.txt beside itself and exits with 1.
// OBDANEX starts it by a Windows path (backslashes), which Mono runs but does not map for its config file, so it
// finds its own folder and config from that path.
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;

static class MasterImportTool
{
    static SqlConnection Connection;
    static readonly string ExePath = Environment.GetCommandLineArgs()[0].Replace('\\', '/');

    static int Main(string[] args)
    {
        try
        {
            string[] parts = string.Join(" ", args).Split(new[] { "!#!" }, StringSplitOptions.None);
            var builder = new SqlConnectionStringBuilder(ConfigurationManager.OpenExeConfiguration(ExePath).ConnectionStrings.ConnectionStrings["SERVER"].ConnectionString);
            builder.InitialCatalog = parts[0];
            using (Connection = new SqlConnection(builder.ConnectionString))
            {
                Connection.Open();
                var items = new DataTable();
                new SqlDataAdapter("SELECT * FROM AP_ITEM", Connection).Fill(items);
                foreach (DataRow item in items.Rows)
                {
                    MoveItem(item);
                }
                Execute("UPDATE AP_IMPORT_STATUS SET AP_MIT_STATUS = 'SUCCESS' WHERE AP_ID = (SELECT MAX(AP_ID) FROM AP_IMPORT_STATUS)");
            }
            return 0;
        }
        catch (Exception ex)
        {
            File.AppendAllText(Path.Combine(Path.GetDirectoryName(ExePath), "ErrLog.txt"), DateTime.Now + " " + ex.Message + Environment.NewLine);
            return 1;
        }
    }

    static void MoveItem(DataRow item)
    {
        object code = Scalar("SELECT mih_item_code FROM med_item_hdr WHERE mih_vendor_code = @p0", item["Vendorcode"]);
        if (code == null)
        {
            code = Scalar("SELECT isnull(MAX(mih_item_code), 0) + 1 FROM med_item_hdr");
            Execute("INSERT INTO med_item_hdr (mih_item_code, mih_vendor_code, mih_saletax_code, mih_purtax_code) VALUES (@p0, @p1, @p2, @p3)",
                code, item["Vendorcode"], TaxCode(item["SalesTax"]), TaxCode(item["PurchaseTax"]));
        }
        Execute("UPDATE med_item_hdr SET mih_item_name = @p1, mih_alias = @p2, mih_mrp = @p3, mih_selling_price = @p4, mih_purchase_price = @p5, " +
                "mih_category_2 = @p6, mih_category_3 = @p7, mih_category_4 = @p8, mih_category_6 = @p9 WHERE mih_item_code = @p0",
            code, item["Item_name"], item["Alias"], Number(item["MRP"]), Number(item["SellingPrice"]), Number(item["PurchasePrice"]),
            Category(item, 2), Category(item, 3), Category(item, 4), Category(item, 6));
    }

    static object TaxCode(object rate)
    {
        object code = Scalar("SELECT mtm_tax_code FROM med_tax_mast WHERE mtm_tngst_rate = @p0", Number(rate));
        if (code == null)
        {
            throw new Exception("No tax code for the rate " + rate + "%");
        }
        return code;
    }

    // The code of a category name under mih_category_N, added when it is new
    static object Category(DataRow item, int number)
    {
        string name = Convert.ToString(item["CAT" + number]).Trim();
        string column = "mih_category_" + number;
        if (name == "")
        {
            return null;
        }
        object code = Scalar("SELECT mcd_cat_code FROM med_category_dtl WHERE mcd_cat_aname = @p0 AND mcd_cat_name = @p1", column, name);
        if (code == null)
        {
            code = Scalar("SELECT isnull(MAX(mcd_cat_code), 0) + 1 FROM med_category_dtl WHERE mcd_cat_aname = @p0", column);
            Execute("INSERT INTO med_category_dtl (mcd_cat_code, mcd_cat_name, mcd_cat_aname) VALUES (@p0, @p1, @p2)", code, name, column);
        }
        return code;
    }

    static double Number(object text)
    {
        double value;
        return double.TryParse(Convert.ToString(text), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
    }

    static SqlCommand Command(string sql, object[] values)
    {
        var command = new SqlCommand(sql, Connection);
        for (int i = 0; i < values.Length; i++)
        {
            command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
        }
        return command;
    }

    static object Scalar(string sql, params object[] values)
    {
        object value = Command(sql, values).ExecuteScalar();
        return value is DBNull ? null : value;
    }

    static void Execute(string sql, params object[] values)
    {
        Command(sql, values).ExecuteNonQuery();
    }
}
