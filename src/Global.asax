<%@ Application Language="C#" CodeBehind="Global.asax.cs" Inherits="ALSAREL.Site.Global" %>
