/// <summary>
/// A distributor as the distopen page reads it from its form.
/// </summary>
public class distributor
{
    public string distcode { get; set; }
    public string distname { get; set; }
    public string addrs1 { get; set; }
    public string addrs2 { get; set; }
    public string addrs3 { get; set; }
    public string contactperson { get; set; }
    public string email { get; set; }
    public string regioncode { get; set; }
    public string zonecode { get; set; }
    public string importer { get; set; }
    public string PanCard { get; set; }
}
