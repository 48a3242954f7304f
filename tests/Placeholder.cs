namespace ALSAREL.Tests { }
