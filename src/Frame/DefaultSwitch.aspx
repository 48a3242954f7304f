<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DefaultSwitch.aspx.cs" Inherits="ALSAREL.Site.Frame.DefaultSwitch" %>
