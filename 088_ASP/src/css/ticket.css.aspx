<%@ Page Language="C#" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" EnableSessionState="ReadOnly" %><%-- (ValidateRequestMode="Disabled" dropped: Mono's page parser does not know it) --%><%
    System.Web.HttpContext.Current.Response.AddHeader("Content-Type", "text/css; charset=utf-8");
    Response.Expires = 10080;
%>

.currency {
    padding-left:12px;
    box-sizing: border-box;
}
        
#ticketdetailsfrm textarea {
    box-sizing: border-box;
}


.currency-symbol {
    position:absolute;
    padding: 3px 5px;
}
        
.MultiFile-wrap {
    width: 0px;
}
#ticketdetailsfrm table tbody tr {
    height: 25px;          
}
       
a.change {
    background: url('<%= LS.General.PathPrefix() %>images/arrow_refresh.png') no-repeat left;
    padding-left: 16px;
}
       
a.add {
          
    background: url('<%= LS.General.PathPrefix() %>images/helpdeskadd.png') no-repeat left;
    padding-left: 16px;
}
.knop {
    background: none repeat scroll 0 0 #0571A6;
    border-color: #045A8B;
    border-radius: 3px 3px 3px 3px;
    border-style: solid;
    border-width: 1px;
    color: #FFFFFF !important;
    cursor: pointer;
    font-size: 12px;
    line-height: 1.35;
    overflow: visible;
    padding: 0 4px;
    vertical-align: top;
    width: auto;

    padding: 4px 13px;
}
.knop:hover {

    text-decoration: none;
}
.progress { position:relative; width:400px; border-radius: 3px;opacity: 1;height: 50px;}
.waitmessage{ font-weight: bold;font-size: 21px;}
.bar { position: absolute;bottom: 0px;background-color: #B4F5B4; width:0%; height:20px; border-radius: 3px;opacity: 1; }
.barbg {position: absolute;bottom: 0px; background-color: #ffffff; width:100%; height:20px; border-radius: 3px;opacity: 1; }
.percent {color: black ;position:absolute; display:inline-block; top:34px; left:48%;opacity: 1; }
        
#innerticket
{
    font-size: 13px;
    height: 20%
}
#innerticket table
{
    width: 100%;
}
#innerticket tr td
{
    border: solid 1px #B6B6B6;
    border-color: var(--border-default);
    background-color: var(--border-strong);
    color: var(--text-primary-muted);
    cursor: pointer;
    padding: 3px 5px;
    border-top-left-radius: 5px;
    border-top-right-radius: 5px;
    white-space: nowrap;
}
#innerticket tr td.selected
{
    background-color: var(--surface-accent-page);
    border-bottom: none;   
    cursor: default; 
}
#innerticket tr td.last-child
{
    background-color: var(--surface-accent);
    color: var(--surface-input);
    border: none;
    border-bottom: solid 1px #B6B6B6;
    border-color: var(--border-default);
    cursor: default;
    height: 0px;
}
#innerticket tr td:hover 
{
    background-color: var(--surface-muted-page);
}
#innerticket tr td.last-child:hover
{
    background-color: var(--surface-accent);
}
#innerticket tr td.selected:hover
{
    background-color: var(--surface-accent-page)
}
        
#tickethistory 
{
    width: 100%;
    float: left;   
    max-width: 1200px;
}
#tickethistory table 
{
    width: 98%;  
    padding-left: 25px;
    border-collapse:collapse;
    margin-left: 5px;
}
#tickethistory table tr:not(:last-child) td
{
    border-bottom: solid 1px lightgrey;
    width: 750px;
    padding: 3px;
}
        
#tickethistory table tr:nth-child(2n - 1) td, #tickethistory table tr:nth-child(2n - 1)
{
    background-color: var(--surface-sunken);   
}
#notificattickethistoryionsdiv table tr > td
{
    padding-top: 5px;
    padding-bottom: 10px;
}
        
#ticketschedule li
{
    margin-bottom: 5px;
}
     
#ticketcont 
{
    margin-top: <%: LS.General.GetMenuHeight()-51 %>px;
    width: 1024px; 
    background-color: var(--surface-page);
}
        
#ticketcont p {
    margin: 0px;
}
        
#hdcontent 
{
    background-color: var(--surface-page);
    overflow-y: hide; 
    margin-left: 200px;
}
        
#noteswrap, #ticketschedulewrapper, #tickethistory, #assetdetails, #userinfo 
{
    background-color: var(--surface-page);  
    width: 960px; 
    float: left;
}

#noteswrap > div
{
    padding-left: 10px;
}
        
#noassets, #noevents 
{
    color: var(--text-danger);
    padding-left: 15px;
    padding-top: 15px;   
}

#insertemplatespan a
{
    display: block;
    float: left;
    background: var(--surface-muted-neutral); 
    padding-top: 5px;
	color:black;
}
        
#userdataleft ul
{
    list-style: none;
    padding-left: 0px;
    margin-top: 0px;
}
#userdataleft ul li
{
    width: 195px;
    text-overflow: ellipsis;
    overflow: hidden;
    background-color: #ffffff;
    border-bottom: 1px dotted #E1E1E1;
}
#userdataleft ul li:hover
{
    background-color: whitesmoke;
}
#userdataleft ul li a span
{
    width: 190px; 
    padding: 4px 5px 4px 4px; 
    color: black;
    float: left;
    text-overflow: ellipsis;
    overflow: hidden;
}
#ticketdetails *
{
    max-width: 900px;
    word-wrap: break-word;
}
#notes * 
{
    max-width: 1000px;  
}
		
#ticketdetails  a
{
    color:#0563C1;
    text-decoration:underline;
}
	
#ticketdetails 	a:link
{
    color:#0563C1;
    text-decoration:underline;
}
	
#ticketdetails a:visited
{
    color:#0563C1;
    text-decoration:underline;
}
#notes > div  a
{
    color:#0563C1;
    text-decoration:underline;
}
	
#notes > div a:link
{
    color:#0563C1;
    text-decoration:underline;
}
	
#notes > div a:link:hover {
    color: #ff6600;
}
	
#notes > div a:visited
{
    color:#0563C1;
    text-decoration:underline;
}
#notes > div a[href=""], #notes > div a:not([href]), #sanitizeddescription a[href=""], #sanitizeddescription a:not([href])
{
    color: inherit;
    text-decoration:none;
    cursor: initial;
}
#notes > div table tbody td:nth-child(2) img 
{
    max-width: 920px;   
}
#hdMenuLeft 
{
    overflow-y: auto;
    overflow-x: hidden;   
}
#noteanchor, #topanchor
{
    float: left;
    margin-top: -180px;
}
#userdataleft div span 
{
    text-overflow: ellipsis;
}
.paperclip 
{
    position: absolute;
    left: 19px;
    top: 19px;
    transform:rotate(23deg);
    -ms-transform:rotate(23deg);
    -webkit-transform:rotate(23deg);
}

#notes .attach a, #notes .attach a:link, #notes .attach a:hover, #notes .attach a:visited
{
    font-family:Arial, Helvetica, sans-serif;
    font-size: 12px;
    color: var(--text-primary);
    text-decoration:none;
}

#addingnotes 
{
    background-color: #38558F;
    border-radius: 2px;
    color: #FFFFFF;
    height: 18px;
    margin-bottom: 3px;
    padding: 1px;
}
#beingedited 
{
    float: left; 
    margin-left: 
    10px; margin-top: 
    5px; color: #38558F;   
}
#noteinfo 
{
    z-index: 99; 
    position: fixed; 
    padding: 10px; 
    box-shadow: 2px 2px 2px #999999;   
}

.MultiFile-label 
{
    min-width: 300px;
    margin-right: 15px;
}
#MultiFile1_wrap_list 
{
    margin-top: 5px;   
}
.expandablenotediv > div
{
    display: none;   
}
.expandablenotediv > span 
{
    cursor: pointer;   
}

#timeworked 
{
    margin-left: 30px;
    margin-bottom: 10px;   
}

#ticketcont a 
{
    white-space: normal;
    word-wrap: break-word;
}
#ticketdetails #ticketfiles a:link
{
    text-decoration: none;
    color: var(--text-primary-muted) !important;  
}
.noteheader 
{
    height: 25px;
    line-height: 25px;
    padding:5px 15px;
    margin: -1px -1px 0px -1px;   
}
#notes .systemnote 
{
    background: url("images/none") repeat-x scroll 50% 50% #FFB7C6;
    border: 1px solid #E57272;
    border-radius: 5px;

    overflow: hidden;
}
#notes .systemnote .noteheader
{
    border-bottom: solid 1px #EF8181;
    background-color: #F993A7;
}
.publicnote 
{
    background-color: var(--surface-page);
    border: solid 1px #ccc;
    border-color: var(--border-input);
    border-radius: 3px;
    overflow: hidden;
}
.publicnote .noteheader
{
    border-bottom: solid 1px #dfdfdf;
    border-color: var(--border-strong);
    background-color: var(--surface-sunken-input);
}
#notes .internalnote 
{
    background-color: var(--surface-ticket-note);
    border: solid 1px var(--surface-yellow-bright);
    border-radius: 3px;
    overflow: hidden;
}
#notes .internalnote .noteheader
{
    border-bottom: solid 1px #EAEA64;
    border-color: var(--surface-yellow-strong);
    background-color: var(--surface-yellow-alt);
    color: var(--text-static-black);
}
#notes .outsidenote 
{
    background-color: var(--surface-page);
    border: solid 1px #D0A4FC;
    border-radius: 3px;
    overflow: hidden;
}
#notes .outsidenote .noteheader 
{
    border: solid 1px #C792FC;
    background-color: #D0A4FC;
}
#notes .outsidenote .noteheader *
{
    color: var(--global-dark-100) !important;
}
#notes .internalnote .noteheader * {
    color: var(--text-primary) !important;
}
#notesloadingdiv div table a.tryresendingnote 
{
    text-decoration: none;
    color: #0084b4;
}
#ticketcont a.tryresendingnote {
    white-space: nowrap;
}
#hdcontent .attach a
{
    color: #000000;   
}
#hdcontent .attach:hover
{
    background-color: var(--surface-disabled);
}
#userdataleft a.popup 
{
    text-decoration: none!important;
}
#notes a.popup 
{
    color: var(--text-primary-muted) !important;
    text-decoration: none!important;
}
#userdataleft a.popup:hover, #notes a.popup:hover
{
    text-decoration: underline!important;
    color: #ff6600!important;
}
#ticketfiles 
{
    max-height: 100px;
    overflow: auto; 
}
#ticketfiles div 
{
    float: left;   
}
#noteswrap #notes .notetext 
{
    max-width: 915px;
    *width: 915px;
    word-wrap: break-word;
    overflow: auto;
}
.notearrow
{
    position: absolute;
    left: 39px;
    top: 10px;
    width: 0; 
    height: 0; 
    border-top: 8px solid transparent;
    border-bottom: 8px solid transparent;
    border-right:10px solid var(--border-ticker);
}
.notearrow2
{
    position: absolute;
    left: 40px;
    top: 12px;
    width: 0; 
    height: 0; 
    border-top: 6px solid transparent;
    border-bottom: 6px solid transparent;
    border-right: 9px solid var(--border-ticker-light);
}
.notearrowoutside 
{
    border-right-color: #c288fc;
}
.notearrow2outside 
{
    border-right-color: #d0a4fc;
}
.notearrowsystem 
{
    border-right-color: #e57272;
}
.notearrow2system 
{
    border-right-color: #f993a7;
}
.notearrowinternal 
{
    border-right-color: var(--surface-yellow-bright);
}
.notearrow2internal 
{
    border-right-color: var(--surface-yellow);
}
.notearrowdescription
{
    border-right-color: var(--border-ticker);
    left: 41px;
}
.notearrow2description
{
    border-right-color: var(--surface-accent);
    left: 42px;
}
#sanitizeddescription 
{
    word-wrap: break-word;
}
#tabbeddetails 
{
    float: left;
    width: 945px;
    margin-bottom: 5px;
    padding-bottom: 5px;
}
.ticketdatasplitter
{
    width: 935px;
    border: 0;
    height: 1px;
    background-image: -webkit-linear-gradient(left, rgba(0,60,180,0.15), rgba(0,60,180,0.15), rgba(0,60,180,0.05));
    background-image: -moz-linear-gradient(left, rgba(0,60,180,0.15), rgba(0,60,180,0.15), rgba(0,60,180,00.05));
    background-image: -ms-linear-gradient(left, rgba(0,60,180,0.15), rgba(0,60,180,0.15), rgba(0,60,180,0.05));
    background-image: -o-linear-gradient(left, rgba(0,60,180,0.15), rgba(0,60,180,0.15), rgba(0,60,180,0.05));
    background-color: #C0C7D6;
    float: left;
    margin-top: 2px;
}
.notedatasplitter {
    width: 927px;
    border: 0;
    height: 1px;
    background-image: -webkit-linear-gradient(left, rgba(0,60,180,0.05), rgba(0,60,180,0.15), rgba(0,60,180,0.15));
    background-image: -moz-linear-gradient(left, rgba(0,60,180,0.05), rgba(0,60,180,0.15), rgba(0,60,180,00.15));
    background-image: -ms-linear-gradient(left, rgba(0,60,180,0.05), rgba(0,60,180,0.15), rgba(0,60,180,0.15));
    background-image: -o-linear-gradient(left, rgba(0,60,180,0.05), rgba(0,60,180,0.15), rgba(0,60,180,0.15));
    background-color: #C0C7D6;
    float: left;
    margin-left: 10px;
}
.ticketispersonal 
{
    margin-top: 7px;
    opacity: 0.45;      
}
.removetask:hover 
{
    text-decoration: none;   
}
#singleslastatus {
    vertical-align: text-bottom;
}    
#singleslastatus dl {
    margin: 0px;
}
#singleslastatus dl dd {
    float: left;
    margin-right: 10px;
    margin-left: 0px;   
}
    
.fixed {
    position: fixed;
    left:264px;
    width: 944px; 
    z-index: 89;
}
a.delAttachment {
    padding-left: 5px;
}
    
#ticketdetails 
{
min-height: 20px;
}
    
#notes > div a.selectedPage {
    border: 1px solid #A7A7A7;
    border-radius: 5px;
    width: 22px;
    height: 22px;
    display: inline-block;
    text-align: center;
    font-size: 15px;
    text-decoration: none;
    line-height: 23px;
    box-shadow: 1px 1px 4px #BEBEBE;
    color: black;
    cursor: default;
    background: #CBE5FF;
    cursor: default;
}
    
#notes > div a.unSelectedPage {
    border: 1px solid #A7A7A7;
    border-radius: 5px;
    width: 22px;
    height: 22px;
    display: inline-block;
    text-align: center;
    font-size: 15px;
    text-decoration: none;
    line-height: 23px;
    box-shadow: 1px 1px 4px #BEBEBE;
    color: #0563C1;
    cursor: pointer;
}
    
.icalendartable 
{
    border: solid 1px #C1D4FF; 
    box-shadow: 0px 0px 5px #cccccc; 
    padding: 3px; 
    border-radius: 3px; 
    border-collapse: collapse;
    width: 910px;   
}
.icalendartable > tbody > tr:first-child > td:first-child 
{
    width: 65px;
}
.icalendartabledisplay 
{
    border-radius: 5px;
    width: 65px;
    border-collapse: collapse;
    background-color: #ffffff;
    margin-left: 7px;
    margin-right: 7px;
    float: left;
    margin-top: 11px;
}
.icalendartabledisplay td 
{
    text-align: center;
}
.icalendartabledisplay  tr:first-child td
{
    border-top-left-radius: 5px;
    border-top-right-radius: 5px;
    background-color: #3399FF;
    color: #ffffff; 
}
#titledataleft 
{
    height: 81px;
}
.Cagent {
    display: block;
    overflow: hidden;
    text-overflow: ellipsis;
    white-space: nowrap;
    max-width: 165px;   
}
#subscribedinfo tbody tr:hover {
    background-color: var(--surface-dimmed);
}

.noteblock {
    position: relative;
}
    
#customfieldstbl strong 
{
    vertical-align: top;
}
#ticketdetailsbar {
    width: 928px;
    height: 80%;
    padding-left: 9px;
}
#despamify {
    margin-top: -1px;
    margin-right: 5px;
    float: left;
    padding-top: 2px
}
.Cstate {
    white-space: normal;
    display: inline-block;
    vertical-align: top;
}
#ticketsubject {
    font-size: 16px;
    font-weight: bold;
    margin-top: 2px;
    word-wrap: break-word;
    text-overflow: ellipsis;
    white-space: nowrap;
    overflow: hidden;
    display: inline-block;
    vertical-align: top;
}
.usernamemail b {
    max-width: 585px;
    overflow: hidden;
    display: inline-block;
    white-space: nowrap;
    text-overflow: ellipsis;
    vertical-align: bottom;
}
#contfiles {    
    padding-right: 2%;
    width: 93%;
    float:left;
}
#ticketfiles {
    width: 100%;
    float: left;
    padding-left:6px;
}
#notestimeworked {
    width: 98%;
    float: left;
    max-width: 1200px;
    padding-bottom: 5px;
    padding-left: 12px;
    padding-top: 0px;
}
.ticketdatasplitter {
    margin-left: -5px;
}
#customfieldstbl {
    margin-bottom:4px;
    float: left;
    margin-left: 10px;
    margin-top:4px
}
#descriptionedit {
    width: 97%;
    margin-left: 2px;
    margin-bottom:6px;
    padding: 5px 10px;
}
#ticketschedule {
    float: left;
    margin-left: 10px;
    width: 96%;
}
#fromuserdet {
    float: left;
    margin-left: 25px;
    border-spacing: 1em; 
}
#fromuserdet tr:first-child img {
    float: left;
}
#subscribedinfo table thead tr:first-child th:not(:last-child) {
    padding: 10px;
    border-bottom: dotted 1px #ccc;
}
#noteswrap {
    width: 1024px;
    float:left;
    background-color: var(--surface-page);
    padding-top: 5px;
}
#notes {
    width: 100%;
    float: left;
    margin-bottom: 5px;
}
#notesbanner {
    width: 1010px;
    max-width: 1025px;
    margin-left: -10px;
    height: 24px;
    background-color: var(--surface-accent);
    border-top: 1px solid #cccccc;
    border-bottom: 1px solid #cccccc;
    border-color: var(--border-subtle);
    padding-top: 5px;
    margin-bottom: 5px;
    padding-left: 0px;
}
#notesbanner span {
    float: left;
    margin-left: 10px;
    font-weight: bold;
    font-size: 14px;
}
#notesbanner table {
    margin-right: 23px;
    float: left;
    margin-top: -3px;
}
#notestopdiv ul, #notesbottomdiv ul {
    float: right;
    list-style: none;
    font-size: 14px;
    font-weight: bold;
}
.noteblock {
    width: 100%;
    float: left;
    margin-bottom: 10px;
    padding-top: 5px;
}
.noteblock > table {
    width: 100%;
    float: left;
    padding-bottom: 5px;
    table-layout: fixed;
}
.settimeworked {
    float: right;
    margin-right: 5px;
    margin-left: 5px;
    margin-top: 4px;
}
.notetext {
    float: left;
    width: 97%;
    margin-top: 5px;
    margin-left: 10px;
    font-size:13px;
    padding: 10px;
}
.notefiles {
    float: right;
    margin-right: 5px;
    margin-bottom: 7px;
}
#mailreply {
    width: 1016px;
    float: left;
    margin-top: 5px;
    margin-bottom: 20px;
}
#mailreply .notearrow {
    top: 29px;
    border-right-color: #bbbbbb;
    left: 39px;
}
#mailreply .notearrow2 {
    top: 31px;
    border-right-color: var(--surface-muted-neutral);
    left: 40px;
    z-index: 1;
}
#txtmail {
    width: 945px;
    height: 250px;
    resize: none;
}
#frmmail #ButtonBrowseOverlap {
    z-index: 2;
    margin-left: 20px;
}
#notetypeandstate {
    margin-right: 10px;
    width: 300px;
    position: absolute;
    top: 1px;
    right: 200px;
}
#ticketsearchleft {
    width: 170px;
    margin-left: 3px;
    font-size: 13px;
    padding-right: 30px;
}
#ticketsearchbtnleft {
    position: absolute;
    right: 30px;
    top: 4px;
}
#ticketsearcherr {
    padding: 3px 5px;
    color: var(--text-danger);
    position: absolute;
    top: 24px;
    right: 27px;
    background-color: var(--surface-secondary);
    border: solid 1px #cccccc;
    border-radius: 3px;
    box-shadow: 1px 1px 1px #aaa;
}
.deleteccuser {
    position: absolute;
    top: 18px;
    left: 22px;
}
#attachmentdisplay {
    position: fixed;
    display: none;
    border: solid 1px grey;
    padding: 1px;
    background-color: white;
    box-shadow: 3px 3px 6px #BBBBBB;
    z-index: 5;
}
.followupedit {
    cursor: pointer;
}
#tickethistory ul {
    max-width: 500px;
    margin-left: 30px;
}
#tickethistory .displayspan {
    max-width: 500px;
}
#tickethistory > table > tbody > tr > td:first-child > div:first-child {
    margin-top: 5px;
}
#tickethistory > table > tbody > tr > td:first-child > div:first-child + div {
    margin-bottom: 5px;
}
#ticketsFromUser {
    float: left;
    padding-top: 5px;
    border-top: 2px solid #cccccc;
    border-color: var(--border-input);
}
#ticketsFromUser ul {
    float: left;
    margin-left: 0px;
    overflow-y: auto;
    overflow-x: hidden;
    max-height: 240px;
    width: 184px;
}
#ticketsFromUser ul li {
    width: 250px;
    background-color: var(--surface-page);
}
#ticketsFromUser ul li a span {
    color: var(--text-disabled-faded);
}
#ticketsFromUser ul li.thisTicket {
    background-color: var(--text-placeholder-dark);
    color: var(--surface-page);
}
#ticketsFromUser ul li.thisTicket a span, #ticketsFromUser ul li a span:hover {
    color: var(--global-white-100);
}
#ticketsFromUser ul li:hover {
    background-color: var(--text-subtle-dark);
}
