-- The payment gateway's tables, view and procedures that the report pages use, in MariaDB's dialect
-- (MariaDB stands in for SQL Server). Loaded by run.sh into the database "ft"; no sample rows.

CREATE TABLE tblManager (
    sManagerId VARCHAR(20) PRIMARY KEY,
    sParentManagerId VARCHAR(20)
);

CREATE TABLE tblBank (
    nSerialNo INT PRIMARY KEY,
    sMasterBankId VARCHAR(20) NOT NULL,
    sBankName VARCHAR(100) NOT NULL,
    sManagerId VARCHAR(20) NOT NULL
);

CREATE TABLE tblProductBank (
    sProductId VARCHAR(10) NOT NULL,
    sMasterBankId VARCHAR(20) NOT NULL,
    PRIMARY KEY (sProductId, sMasterBankId)
);

CREATE TABLE tblFundsTransfer (
    nTxnRefNo BIGINT PRIMARY KEY,
    sLoginId VARCHAR(20) NOT NULL,
    sGroupId VARCHAR(20) NOT NULL,
    sProductId VARCHAR(10) NOT NULL,
    sProductName VARCHAR(50) NOT NULL,
    nAmount DECIMAL(18, 2) NOT NULL,
    sBankId VARCHAR(20) NOT NULL,
    sDescription VARCHAR(50) NOT NULL,
    nResponseCode INT NOT NULL,
    sResponseMessage VARCHAR(200),
    sDateTime DATETIME NOT NULL,
    sHoldExpiryDate DATETIME
);

CREATE TABLE tblSSOSession (
    sUserId VARCHAR(20) NOT NULL,
    sGroupId VARCHAR(20) NOT NULL,
    sSessionId VARCHAR(100) NOT NULL,
    PRIMARY KEY (sUserId, sGroupId)
);

CREATE VIEW V_EXCELREPORTFUNDS AS
SELECT sLoginId, sProductName, nAmount, nTxnRefNo, sBankId, sDescription, nResponseCode, sResponseMessage, sDateTime, sHoldExpiryDate
FROM tblFundsTransfer;

-- p_nFromDate/p_nToDate: yyyymmdd, or 0 for every date; p_nStatus: 0 success, 1 failure, 2 all, 3 pending;
-- p_sBankCode: a sMasterBankId, or '' for every bank.
CREATE PROCEDURE stp_GetFundsTransferReport(p_sClientId VARCHAR(20), p_nFromDate INT, p_nToDate INT, p_nStatus INT,
    p_sGroupId VARCHAR(20), p_sBankCode VARCHAR(20), p_sManagerVersion VARCHAR(20))
SELECT sLoginId, sProductName, sProductId, nAmount, nTxnRefNo, sBankId, sDescription, nResponseCode, sResponseMessage, sDateTime, sHoldExpiryDate
FROM tblFundsTransfer
WHERE sLoginId = p_sClientId AND sGroupId = p_sGroupId
    AND (p_nFromDate = 0 OR DATE_FORMAT(sDateTime, '%Y%m%d') + 0 BETWEEN p_nFromDate AND p_nToDate)
    AND (p_nStatus = 2 OR (p_nStatus = 0 AND nResponseCode = 0) OR (p_nStatus = 3 AND nResponseCode = 3)
        OR (p_nStatus = 1 AND nResponseCode NOT IN (0, 3)))
    AND (p_sBankCode = '' OR sBankId = p_sBankCode)
ORDER BY nTxnRefNo;

DELIMITER //
-- Three result sets: the products, their banks, and the banks mapped to a product.
CREATE PROCEDURE stp_PGGetBankListMappedToProduct()
BEGIN
    SELECT DISTINCT sProductId FROM tblProductBank ORDER BY sProductId;
    SELECT sProductId, sMasterBankId FROM tblProductBank ORDER BY sProductId, sMasterBankId;
    SELECT DISTINCT b.sBankName, b.sMasterBankId FROM tblBank b
        JOIN tblProductBank pb ON pb.sMasterBankId = b.sMasterBankId ORDER BY b.sBankName;
END //
DELIMITER ;
