// Script of the Funds Transfer Report pages.

// The From/To pickers are usable only while "Date" is chosen.
function rdoSelectionChanged() {
    var blnDate = document.getElementById('rdoSearch_1').checked;
    var arrDates = ['txtFromDate_txtDate', 'txtToDate_txtDate'];
    for (var i = 0; i < arrDates.length; i++) {
        var txtDate = document.getElementById(arrDates[i]);
        if (txtDate) txtDate.disabled = !blnDate;
    }
    document.getElementById('rdoSearch_0').onclick = document.getElementById('rdoSearch_1').onclick = rdoSelectionChanged;
    return true;
}

function submitview() {
    if (document.getElementById('rdoSearch_1').checked &&
        (document.getElementById('txtFromDate_txtDate').value == '' || document.getElementById('txtToDate_txtDate').value == '')) {
        alert('Please enter the From and To dates.');
        return false;
    }
    return true;
}

// The back link.
function method1() {
    window.history.back();
}

// Fetches the report that the Excel button kept as CSV.
function DownloadFile() {
    window.location.href = 'DownloadFile.ashx';
    return false;
}
