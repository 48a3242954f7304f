<%@ WebHandler Language="C#" Class="ALSAREL.Site.MMS.ComputerDate" %>
