<%@ Control Language="C#" Inherits="UserControls_PopupHeader" %>
<div class="PopupHeader"><%= Page.Title %></div>
