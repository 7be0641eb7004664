<%@ Page Language="C#" Inherits="ErrorReportingService.ErrorReportHandler" %>
