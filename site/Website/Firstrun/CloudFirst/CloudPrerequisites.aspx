<%@ Page EnableViewState="false" Language="C#" Debug="true" AutoEventWireup="true" Inherits="Firstrun_CloudFirst_CloudPrerequisites" %>

<div id="firstrunCloudPrerequisites" class="firstrunTopic" style="display: none;">
    <h3>Prerequisite checks</h3>
    <div id="cloudPrerequisitesHolder">
        <img alt="" src="<%=LS.General.PathPrefix()%>img/spinner.gif" width="16" height="16"/>
    </div>
</div>
