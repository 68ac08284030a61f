<%@ WebService Language="C#" CodeBehind="IxleMex.cs" Class="IxleMex.IxleMex" %>
