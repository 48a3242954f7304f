namespace ALSAREL.Site.WMS.Unit {
    
    
    public partial class UnitSetting {
    }
}
