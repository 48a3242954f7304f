<?xml version="1.0" encoding="utf-8"?>
<!-- 表格导出：把表格记录（records/record/字段）转为 Excel 2003 XML 表格，第一条记录为列标题 -->
<xsl:stylesheet version="1.0"
    xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns="urn:schemas-microsoft-com:office:spreadsheet"
    xmlns:ss="urn:schemas-microsoft-com:office:spreadsheet">
  <xsl:output method="xml" encoding="utf-8" indent="yes" />
  <xsl:template match="/">
    <xsl:processing-instruction name="mso-application">progid="Excel.Sheet"</xsl:processing-instruction>
    <Workbook>
      <Worksheet ss:Name="Sheet1">
        <Table>
          <xsl:for-each select="records/record">
            <Row>
              <xsl:for-each select="*">
                <Cell><Data ss:Type="String"><xsl:value-of select="." /></Data></Cell>
              </xsl:for-each>
            </Row>
          </xsl:for-each>
        </Table>
      </Worksheet>
    </Workbook>
  </xsl:template>
</xsl:stylesheet>
