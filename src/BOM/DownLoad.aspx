<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DownLoad.aspx.cs" Inherits="ALSAREL.Site.BOM.DownLoad" %>
