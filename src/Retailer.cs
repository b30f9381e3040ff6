/// <summary>
/// A retailer as the RTLopen page reads it from its form.
/// </summary>
public class Retailer
{
    public string rtlcode { get; set; }
    public string rtlname { get; set; }
    public string addrs1 { get; set; }
    public string addrs2 { get; set; }
    public string addrs3 { get; set; }
    public string contactperson { get; set; }
    public string email { get; set; }
    public string regioncode { get; set; }
    public string zonecode { get; set; }
    public string importer { get; set; }
    public string distributor { get; set; }
    public string PanCard { get; set; }
}
